<%@ Page Language="C#" Inherits="DRALEVIA.Page.brand.sort" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>品牌分类</h1>
<h2>品牌</h2>
<ul class="label">{XY_brand_list}</ul>
<!-- #include virtual="/inc/bottom.inc" -->
