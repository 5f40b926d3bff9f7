<%@ Page Language="C#" Inherits="DRALEVIA.Page.news.comment" %>
<!-- #include virtual="/inc/top.inc" -->
<p><%= pageinfo.Navigation %></p>
<h1>评论：<a href="content.aspx?ns_id=<%: NewsID %>"><%: nsname %></a></h1>
<div id="discusslist">
<% foreach (System.Data.DataRow r in nsdislist.Rows) { %>
<div class="comment"><p><%: r["U_Name"] == DBNull.Value ? "游客" : r["U_Name"] %> <%: r["ND_AddTime"] %></p><p><%: r["ND_Content"] %></p></div>
<% } %>
</div>
<!-- #include virtual="/inc/pager.inc" -->
<% if (IsAllowComment && NDUserID != "") { %>
<form method="post"><p>发表评论（<%: NDUserName %>）</p><p><textarea name="content" rows="5" cols="60"></textarea></p>
<p><input type="submit" value="发表评论"></p></form>
<% } else if (IsAllowComment) { %><p><a href="<%: Geturl %>">登录</a>后发表评论</p><% } %>
<!-- #include virtual="/inc/bottom.inc" -->
