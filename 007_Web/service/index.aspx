<%@ Page Language="C#" Inherits="DRALEVIA.Page.service.index" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>服务</h1>
<h2>服务分类</h2>
<ul class="label">{XY_service_type}</ul>
<h2>最新服务</h2>
<ul class="label">{XY_service_list}</ul>
<!-- #include virtual="/inc/bottom.inc" -->
