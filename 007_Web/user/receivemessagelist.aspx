<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.receivemessagelist" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function messageinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<% if (!string.IsNullOrEmpty(pageinfo.MsgboxText)) { %><p class="msg"><%= pageinfo.MsgboxText %></p><% } %>
<p><a href="receivemessagelist.aspx">全部留言</a> <a href="receivemessagelist.aspx?nosee=0">未查看</a> <a href="receiveinvestmentmessagelist.aspx">系统留言</a> <a href="sendmessagelist.aspx">发出的留言</a> <a href="postadministratormessage.aspx">给管理员留言</a></p>
<form method="post" action="receivemessagelist.aspx">
<p><select name="nokan"><option value="">全部</option><option value="0">未查看</option><option value="1">已查看</option></select>
<select name="datemes"><option value="">不限时间</option><option value="1">一个月内</option><option value="3">三个月内</option></select>
<input type="submit" name="msg" value="查询"></p>
<table>
<% if (infolist != null) foreach (System.Data.DataRow r in infolist.Rows) { %>
<tr class="row"><td><input type="checkbox" name="sd_id" value="<%: r["M_ID"] %>"></td><td><a href="receivemessageinfo.aspx?M_ID=<%: r["M_ID"] %>"><%: r["M_Title"] %></a></td><td><%: r["M_CompanyName"] %> <%: r["M_UserName"] %></td><td><%: r["M_AddTime"] %></td><td><%: (bool)r["M_HasReply"] ? "已查看" : "未查看" %></td></tr>
<% } %>
</table>
<!-- #include virtual="/inc/pager.inc" -->
<p><input type="submit" name="message" value="删除"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
