<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.engagelist" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function inviteinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<p><a href="engageadd.aspx">添加招聘信息</a> <a href="engagelist.aspx">全部</a> <a href="engagelist.aspx?puach=1">发布中</a> <a href="engagelist.aspx?puach=0">已暂停</a></p>
<form method="post" action="engagelist.aspx">
<table>
<tr><th></th><th>职位</th><th>类别</th><th>审核</th><th>状态</th><th>发布日期</th><th></th></tr>
<% if (infolist != null) foreach (System.Data.DataRow r in infolist.Rows) { %>
<tr><td><input type="checkbox" name="SD_ID" value="<%: r["EI_ID"] %>"></td><td><a href="engageinfo.aspx?ei_id=<%: r["EI_ID"] %>"><%: r["EI_Job"] %></a></td><td><%: r["P_Name"] %></td>
<td><%: r["AuditingState"].ToString() == "1" ? "已通过" : r["AuditingState"].ToString() == "0" ? "未通过" : "等待审核" %></td><td><%: Convert.ToBoolean(r["EI_Puach"]) ? "发布中" : "已暂停" %></td>
<td><%: ((DateTime)r["EI_AddDate"]).ToShortDateString() %></td><td><a href="engageedit.aspx?EI_ID=<%: r["EI_ID"] %>">修改</a> <a href="resumelist.aspx?ei_id=<%: r["EI_ID"] %>">简历</a></td></tr>
<% } %>
</table>
<!-- #include virtual="/inc/pager.inc" -->
<p><input type="submit" name="engage" value="删除"> <input type="submit" name="engage" value="启用"> <input type="submit" name="engage" value="暂停"> <input type="submit" name="refurbish" value="刷新"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
