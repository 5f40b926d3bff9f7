<%@ Page Language="C#" Inherits="DRALEVIA.Page.company.index" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>企业导航</h1>
<!-- #include virtual="/inc/bottom.inc" -->
