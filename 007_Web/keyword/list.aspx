<%@ Page Language="C#" Inherits="DRALEVIA.Page.keyword.list" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>关键字竞价</h1>
<form method="post"><p>关键字 <input name="keyword" value="<%: keyword %>"> <input type="submit" value="搜索"></p></form>
<table>
<tr><th>关键字</th><th>搜索次数</th><th>底价(<%: moneytype %>)</th><th>状态</th><th></th></tr>
<% foreach (System.Data.DataRow r in DT.Rows) { %>
<tr class="row"><td><%: r["KI_Name"] %></td><td><%: r["KI_SearchNum"] %></td><td><%: r["KT_BasePrice"] %></td>
<td><%: Convert.ToBoolean(r["KT_EndSign"]) ? "已结束" : "竞价中" %></td><td><a href="info.aspx?ktid=<%: r["KT_ID"] %>">查看竞价</a></td></tr>
<% } %>
</table>
<!-- #include virtual="/inc/pager.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
