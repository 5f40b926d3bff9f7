<%@ Page Language="C#" Inherits="DRALEVIA.Page.cp.index" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>产品</h1>
<h2>产品分类</h2>
<ul class="label">{XY_offer_type}</ul>
<h2>最新产品</h2>
<ul class="label">{XY_cp_list}</ul>
<!-- #include virtual="/inc/bottom.inc" -->
