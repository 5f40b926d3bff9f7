<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.infoselect" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function businessinfo() {}</script>
<h1>发布信息：选择栏目</h1>
<ul><% foreach (DRALEVIA.Configuration.ModuleInfo m in moduleItems) { %><li><a href="dis_post_step.aspx?ename=<%: m.EName %>"><%: m.CName %></a></li><% } %></ul>
<!-- #include virtual="/inc/bottom.inc" -->
