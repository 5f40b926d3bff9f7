<%@ Page Language="C#" Inherits="DRALEVIA.Page.news.redirect" %>
<!-- #include virtual="/inc/top.inc" -->
<div class="ChargeNewsSetBox"><%= cueinfo %></div>
<!-- #include virtual="/inc/bottom.inc" -->
