<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.sendmessagelist" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function messageinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<% if (!string.IsNullOrEmpty(pageinfo.MsgboxText)) { %><p class="msg"><%= pageinfo.MsgboxText %></p><% } %>
<form method="post" action="sendmessagelist.aspx">
<table>
<% if (infolist != null) foreach (System.Data.DataRow r in infolist.Rows) { %>
<tr class="row"><td><input type="checkbox" name="sd_id" value="<%: r["M_ID"] %>"></td><td><a href="sendmessageinfo.aspx?M_ID=<%: r["M_ID"] %>"><%: r["M_Title"] %></a></td><td><%: r["UI_Name"] %> <%: r["UI_LinkMan"] %></td><td><%: r["M_AddTime"] %></td><td><%: (bool)r["M_HasReply"] ? "已查看" : "未查看" %></td></tr>
<% } %>
</table>
<!-- #include virtual="/inc/pager.inc" -->
<p><input type="submit" name="message" value="删除"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
