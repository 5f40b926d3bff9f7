<%@ Page Language="C#" Inherits="DRALEVIA.Page.investment.sort" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>招商分类</h1>
<h2>下级分类</h2>
<ul class="label">{XY_investment_type}</ul>
<h2>招商信息</h2>
<ul class="label">{XY_investment_list}</ul>
<!-- #include virtual="/inc/bottom.inc" -->
