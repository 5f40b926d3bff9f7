<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.resumesend" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function inviteinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<p>共 <%: Countss %> 条</p>
<form method="post" action="resumesend.aspx">
<table>
<tr><th></th><th>应聘职位</th><th>招聘企业</th><th>投递日期</th><th>处理状态</th><th>查看</th></tr>
<% if (dt != null) foreach (System.Data.DataRow r in dt.Rows) { %>
<tr><td><input type="checkbox" name="SD_ID" value="<%: r["ER_ID"] %>"></td><td><%: r["EI_Job"] %></td><td><%: r["CompanyName"] %></td>
<td><%: ((DateTime)r["ER_AddDate"]).ToShortDateString() %></td><td><%: r["RE_Estate"] %></td><td><%: r["ER_LookType"].ToString() == "2" ? "企业已查看" : "企业未查看" %></td></tr>
<% } %>
</table>
<!-- #include virtual="/inc/pager.inc" -->
<p><input type="submit" value="删除"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
