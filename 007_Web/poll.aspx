<%@ Page Language="C#" Inherits="DRALEVIA.Page.poll" %>
<!-- #include virtual="/inc/top.inc" -->
<%= pollbody %>
<table class="pollresult">
<tr><th>选项</th><th>票数</th><th>百分比</th></tr>
<% foreach (System.Data.DataRow r in polldata.Rows) { %>
<tr><td><%: r["option"] %></td><td><%: r["total"] %></td><td><%: r["percent"] %>%</td></tr>
<% } %>
</table>
<!-- #include virtual="/inc/bottom.inc" -->
