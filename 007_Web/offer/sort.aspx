<%@ Page Language="C#" Inherits="DRALEVIA.Page.offer.sort" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>供求分类</h1>
<h2>下级分类</h2>
<ul class="label">{XY_offer_type}</ul>
<h2>供求信息</h2>
<ul class="label">{XY_offer_list}</ul>
<!-- #include virtual="/inc/bottom.inc" -->
