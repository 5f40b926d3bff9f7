<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.joinlist" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function messageinfo() {}</script>
<h1>我收到的加盟信息</h1>
<p><a href="joinlist.aspx?type=receive">收到的</a> <a href="joinlist.aspx?type=send">发出的</a> <a href="joinlist.aspx?type=<%: type %>&amp;nosee=0">未查看</a></p>
<form method="post">
<p>最近 <select name="datemes"><option value="">全部</option><option value="1">1个月</option><option value="3">3个月</option></select>
<select name="HasReply"><option value="">全部</option><option value="0">未查看</option><option value="1">已查看</option></select>
<input type="submit" name="msg" value="查询"></p>
<table>
<% if (infolist != null) foreach (System.Data.DataRow r in infolist.Rows) { %>
<tr class="row"><td><input type="checkbox" name="ckid" value="<%: r["ID"] %>"></td><td><a href="joinshow.aspx?ID=<%: r["ID"] %>"><%: r["Title"] %></a></td>
<td><%: type == "receive" ? r["UI_Name"] : r["InfoConpanyName"] %> <%: type == "receive" ? r["UI_LinkMan"] : r["InfoLinkMan"] %></td><td><%: r["AddTime"] %></td><td><%: Convert.ToBoolean(r["HasReply"]) ? "已查看" : "未查看" %></td></tr>
<% } %>
</table>
<!-- #include virtual="/inc/pager.inc" -->
<p><input type="submit" name="message" value="删除"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
