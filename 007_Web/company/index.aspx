<%@ Page Language="C#" Inherits="DRALEVIA.Page.company.index" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>企业导航</h1>
<h2>企业分类</h2>
<ul class="label">{XY_company_type}</ul>
<h2>最新企业</h2>
<ul class="label">{XY_company_list}</ul>
<!-- #include virtual="/inc/bottom.inc" -->
