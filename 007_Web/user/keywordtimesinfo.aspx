<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.keywordtimesinfo" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function orderforminfo() {}</script>
<h1>“<%: keyword %>”竞价</h1>
<p>截止 <%: endtime %>，底价 <%: baseprice %> <%: moneytype %>，每次加价 <%: addmin %> ～ <%: addmax %><% if (fixedprice > 0) { %>，一口价 <%: fixedprice %><% } %></p>
<p>当前价 <span class="price"><%: endprice %></span> <%: moneytype %></p>
<% if (!isend) { %>
<form method="post">
<p>加价 <input name="addmoney"> <input type="submit" name="add" value="点此加价"><% if (fixedprice > 0) { %> <input type="submit" name="fiexd" value="一口价"><% } %></p>
</form>
<% } %>
<table>
<% foreach (System.Data.DataRow r in infolist.Rows) { %>
<tr class="row"><td><%: r["UT_Counts"] %></td><td><%: r["UT_Money"] %></td><td><%: r["UT_Time"] %></td></tr>
<% } %>
</table>
<% if (infolist.Rows.Count == 0) { %><p><%: nodata %></p><% } %>
<!-- #include virtual="/inc/pager.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
