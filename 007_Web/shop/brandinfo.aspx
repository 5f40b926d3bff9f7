<%@ Page Language="C#" Inherits="DRALEVIA.Page.shop.brandinfo" %>
<!-- #include virtual="/inc/top.inc" -->
<!-- #include virtual="/inc/shop.inc" -->
<h2><%: brand.Title %></h2>
<p><%: brand.PublishTime.ToShortDateString() %></p>
<div class="content"><%= brand.InfoContent %></div>
<!-- #include virtual="/inc/shopbottom.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
