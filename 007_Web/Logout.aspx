<%@ Page Language="C#" Inherits="DRALEVIA.Page.Logout" %>
<!-- #include virtual="/inc/top.inc" -->
<p><%: pageinfo.Message %></p>
<!-- #include virtual="/inc/bottom.inc" -->
