<%@ Page Language="C#" Inherits="DRALEVIA.Page.exhibition.sort" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>展会分类</h1>
<h2>下级分类</h2>
<ul class="label">{XY_exhibition_type}</ul>
<h2>展会信息</h2>
<ul class="label">{XY_exhibition_list}</ul>
<!-- #include virtual="/inc/bottom.inc" -->
