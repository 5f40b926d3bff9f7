<%@ Page Language="C#" Inherits="DRALEVIA.Page.machining.index" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>加工</h1>
<h2>加工分类</h2>
<ul class="label">{XY_machining_type}</ul>
<h2>最新加工</h2>
<ul class="label">{XY_machining_list}</ul>
<!-- #include virtual="/inc/bottom.inc" -->
