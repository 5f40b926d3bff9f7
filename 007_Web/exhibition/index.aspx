<%@ Page Language="C#" Inherits="DRALEVIA.Page.exhibition.index" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>展会</h1>
<h2>展会分类</h2>
<ul class="label">{XY_exhibition_type}</ul>
<h2>最新展会</h2>
<ul class="label">{XY_exhibition_list}</ul>
<!-- #include virtual="/inc/bottom.inc" -->
