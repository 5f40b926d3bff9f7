<%@ Page Language="C#" Inherits="DRALEVIA.Page.getpassword" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>找回密码</h1>
<!-- #include virtual="/inc/bottom.inc" -->
