<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.searchkeyword" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function orderforminfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<form method="post"><p>关键字 <input name="keyword"> <input type="submit" value="搜索"></p></form>
<table>
<tr><th>关键字</th><th>搜索量</th><th>底价(<%: moneytype %>)</th><th>一口价</th><th></th></tr>
<% foreach (System.Data.DataRow r in infolist.Rows) { %>
<tr class="row"><td><%: r["KI_Name"] %></td><td title="<%: GetAlt(r["KI_SearchNum"].ToString()) %>"><%: GetParcent(r["KI_SearchNum"].ToString()) %>%</td>
<td><%: r["KT_BasePrice"] %></td><td><%: r["KT_FixedPrice"] %></td><td><a href="keywordtimesinfo.aspx?ktid=<%: r["KT_ID"] %>" onclick="window.open(this.href, 'keywordtimesinfo', 'width=640,height=480,scrollbars=yes'); return false;">出价</a></td></tr>
<% } %>
</table>
<!-- #include virtual="/inc/pager.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
