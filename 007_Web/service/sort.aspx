<%@ Page Language="C#" Inherits="DRALEVIA.Page.service.sort" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>服务分类</h1>
<h2>下级分类</h2>
<ul class="label">{XY_service_type}</ul>
<h2>服务信息</h2>
<ul class="label">{XY_service_list}</ul>
<!-- #include virtual="/inc/bottom.inc" -->
