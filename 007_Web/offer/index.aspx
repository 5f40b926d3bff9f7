<%@ Page Language="C#" Inherits="DRALEVIA.Page.offer.index" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>供求</h1>
<h2>供求分类</h2>
<ul class="label">{XY_offer_type}</ul>
<h2>最新供求</h2>
<ul class="label">{XY_offer_list}</ul>
<h2>推荐供求</h2>
<ul class="label">{XY_offer_vouch}</ul>
<!-- #include virtual="/inc/bottom.inc" -->
