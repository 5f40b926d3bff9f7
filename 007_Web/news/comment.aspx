<%@ Page Language="C#" Inherits="DRALEVIA.Page.news.comment" %>
<!-- #include virtual="/inc/top.inc" -->
<p><%= pageinfo.Navigation %></p>
<h1>评论：<a href="content.aspx?ns_id=<%: NewsID %>"><%: nsname %></a></h1>
<% foreach (System.Data.DataRow r in nsdislist.Rows) { %>
<div class="comment"><p><%: r["U_Name"] == DBNull.Value ? "游客" : r["U_Name"] %> <%: r["ND_AddTime"] %></p><p><%: r["ND_Content"] %></p></div>
<% } %>
<!-- #include virtual="/inc/pager.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
