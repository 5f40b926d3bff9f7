<%@ Page Language="C#" Inherits="DRALEVIA.Page.error" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>出错了</h1>
<!-- #include virtual="/inc/bottom.inc" -->
