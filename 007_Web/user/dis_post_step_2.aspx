<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.dis_post_step_2" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function businessinfo() {}</script>
<h1>发布信息</h1>
<%= strmsg %>
<p>已通过审核的供应信息 <%: supplycount %> 条</p>
<% if (infolist != null) { %><ul><% foreach (System.Data.DataRow r in infolist.Rows) { %><li><a href="/search/sell.aspx?flag=<%: r["ModuleName"] %>&amp;infoid=<%: r["SD_ID"] %>"><%: r["SD_Title"] %></a> <a href="adv_post.aspx?ename=<%: r["ModuleName"] %>&amp;info_ID=<%: r["SD_ID"] %>">修改</a></li><% } %></ul><% } %>
<!-- #include virtual="/inc/bottom.inc" -->
