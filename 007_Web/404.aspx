<%@ Page Language="C#" Inherits="DRALEVIA.Page.Page404" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>您访问的页面不存在</h1>
<!-- #include virtual="/inc/bottom.inc" -->
