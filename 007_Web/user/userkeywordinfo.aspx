<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.userkeywordinfo" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function orderforminfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<form method="post"><p>从 <input name="begintime"> 到 <input name="endtime"> <input type="submit" value="查看"></p></form>
<p class="summary"><%: keywordInfo %></p>
<table>
<tr><th>关键字</th><th>批次</th><th>截止</th><th>出价数</th><th>成交价(<%: moneytype %>)</th></tr>
<% foreach (System.Data.DataRow r in infolist.Rows) { %>
<tr class="row"><td><%: r["KI_Name"] %></td><td><%: r["KT_Title"] %></td><td><%: r["KT_EndTime"] %></td><td><%: r["BidNumber"] %></td><td><%: r["KT_EndPrice"] %></td></tr>
<% } %>
</table>
<p><%: nodata %></p>
<!-- #include virtual="/inc/pager.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
