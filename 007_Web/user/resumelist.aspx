<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.resumelist" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function inviteinfo() {}</script>
<h1><%: pageinfo.PageTitle %>：<%: el_name %></h1>
<p>共 <%: count %> 份</p>
<form method="post" action="resumelist.aspx?ei_id=<%: EID %>">
<table>
<tr><th></th><th>应聘者</th><th>应聘职位</th><th>投递日期</th><th>处理状态</th><th>查看</th></tr>
<% if (infolist != null) foreach (System.Data.DataRow r in infolist.Rows) { %>
<tr><td><input type="checkbox" name="SD_ID" value="<%: r["ER_ID"] %>"></td><td><a href="resumeinfo.aspx?RE_ID=<%: r["ER_ID"] %>"><%: r["UI_Name"] %></a></td><td><%: r["EI_Job"] %></td>
<td><%: ((DateTime)r["ER_AddDate"]).ToShortDateString() %></td><td><%: r["RE_Estate"] %></td><td><%: r["ER_LookType"].ToString() == "2" ? "已查看" : "未查看" %></td></tr>
<% } %>
</table>
<!-- #include virtual="/inc/pager.inc" -->
<p><input type="submit" value="删除"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
