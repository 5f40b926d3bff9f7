<%@ Page Language="C#" Inherits="DRALEVIA.Page.news.redirect" %>
<!-- #include virtual="/inc/top.inc" -->
<script src="/js/news.js"></script>
<div class="ChargeNewsSetBox"><%= cueinfo %></div>
<!-- #include virtual="/inc/bottom.inc" -->
