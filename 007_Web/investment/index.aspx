<%@ Page Language="C#" Inherits="DRALEVIA.Page.investment.index" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>招商</h1>
<h2>招商分类</h2>
<ul class="label">{XY_investment_type}</ul>
<h2>最新招商</h2>
<ul class="label">{XY_investment_list}</ul>
<!-- #include virtual="/inc/bottom.inc" -->
