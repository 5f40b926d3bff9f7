<%@ Page Language="C#" Inherits="DRALEVIA.Page.keyword.info" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>“<%: keyword %>”竞价情况</h1>
<p>竞价截止 <%: FormatEndTime %>，底价 <%: BasePrice %> <%: moneytype %>，每次加价 <%: AddMin %> ～ <%: AddMax %>，当前最高价 <%: TopPrice %></p>
<% if (affichvalue) { %><p>下次竞价：<%: TimeDate %>（<%: TimesTime %>）</p><% } %>
<h2>排名前三</h2>
<ol>
<% foreach (System.Data.DataRow r in TOPDT.Rows) { %>
<li class="leader"><%: r["U_Name"] %> <%: r["UT_Money"] %></li>
<% } %>
</ol>
<p>当前价 <%: NowPrice %>；<%: CountDate %> 平均成交价 <%: AveragePrice %></p>
<p><%: captitle %></p>
<table>
<% foreach (System.Data.DataRow r in DT.Rows) { %>
<tr class="row"><td><%: r["U_Name"] %></td><td><%: r["UT_Money"] %></td><td><%: GetMonth(r["UT_Time"].ToString()) %>月</td><td><%: r["UT_Time"] %></td></tr>
<% } %>
</table>
<!-- #include virtual="/inc/pager.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
