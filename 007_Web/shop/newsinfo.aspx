<%@ Page Language="C#" Inherits="DRALEVIA.Page.shop.newsinfo" %>
<!-- #include virtual="/inc/top.inc" -->
<!-- #include virtual="/inc/shop.inc" -->
<h2><%: en.N_title %></h2>
<p><%: en.N_AddTime %></p>
<div class="content"><%= en.N_content %></div>
<!-- #include virtual="/inc/shopbottom.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
