<%@ Page Language="C#" Inherits="DRALEVIA.Page.brand.index" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>品牌</h1>
<h2>最新品牌</h2>
<ul class="label">{XY_brand_list}</ul>
<!-- #include virtual="/inc/bottom.inc" -->
