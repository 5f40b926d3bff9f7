<%@ Page Language="C#" Inherits="DRALEVIA.Page.machining.sort" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>加工分类</h1>
<h2>下级分类</h2>
<ul class="label">{XY_machining_type}</ul>
<h2>加工信息</h2>
<ul class="label">{XY_machining_list}</ul>
<!-- #include virtual="/inc/bottom.inc" -->
