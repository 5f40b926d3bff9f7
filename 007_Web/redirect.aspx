<%@ Page Language="C#" Inherits="DRALEVIA.Page.redirect" %>
<!-- #include virtual="/inc/top.inc" -->
<p><%= pageinfo.MsgboxText %></p>
<!-- #include virtual="/inc/bottom.inc" -->
