<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.keywordjoinnow" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function orderforminfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<form method="post"><input type="hidden" name="keywordtimesinfoaddclick"><input type="hidden" name="keywordtimesinfofiexdclick"></form>
<table>
<tr><th>关键字</th><th>批次</th><th>底价(<%: moneytype %>)</th><th>截止</th><th>出价次数</th><th>我的最高价</th></tr>
<% foreach (System.Data.DataRow r in infolist.Rows) { %>
<tr class="row"><td><%: r["KI_Name"] %></td><td><a href="keywordtimesinfo.aspx?ktid=<%: r["KT_ID"] %>" onclick="window.open(this.href, 'keywordtimesinfo', 'width=640,height=480,scrollbars=yes'); return false;"><%: r["KT_Title"] %></a></td><td><%: GetMoney(r["KT_BasePrice"].ToString()) %></td>
<td><%: GetTime(r["KT_EndTime"].ToString()) %></td><td><%: r["UT_Counts"] %></td><td><%: GetMoney(r["UT_Money"].ToString()) %></td></tr>
<% } %>
</table>
<p><%: nodata %></p>
<!-- #include virtual="/inc/bottom.inc" -->
