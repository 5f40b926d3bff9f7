<%@ Page Language="C#" Inherits="DRALEVIA.Page.search.advanced_search" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>按分类查找</h1>
<h2>供求分类</h2>
<ul class="label">{XY_offer_type}</ul>
<h2>加工分类</h2>
<ul class="label">{XY_machining_type}</ul>
<h2>招商分类</h2>
<ul class="label">{XY_investment_type}</ul>
<h2>服务分类</h2>
<ul class="label">{XY_service_type}</ul>
<h2>展会分类</h2>
<ul class="label">{XY_exhibition_type}</ul>
<h2>企业分类</h2>
<ul class="label">{XY_company_type}</ul>
<h2>职位类别</h2>
<ul class="label">{XY_job_type}</ul>
<!-- #include virtual="/inc/bottom.inc" -->
