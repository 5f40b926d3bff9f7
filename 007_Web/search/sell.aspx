<%@ Page Language="C#" Inherits="DRALEVIA.Page.search.sell" %>
<!-- #include virtual="/inc/top.inc" -->
<!-- #include virtual="/inc/leaddetail.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
