<%@ Page Language="C#" Inherits="DRALEVIA.Page.news.index" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>资讯</h1>
<p>频道：<% foreach (System.Data.DataRow c in DRALEVIA.Business.Utils.ExecuteTable("n_NewsTitleInfo", "NT_ID, NT_Name", "NT_PID = 0", "NT_ID", 0).Rows) { %>
<a href="channel.aspx?nt_id=<%: c["NT_ID"] %>"><%: c["NT_Name"] %></a> <% } %></p>
<ul>
<% foreach (System.Data.DataRow r in DRALEVIA.Business.Utils.ExecuteTable("n_News", "NS_ID, NS_NewsName, NS_AddTime", "NS_IsAuditing = 1", "NS_ID desc", 20).Rows) { %>
<li><a href="content.aspx?ns_id=<%: r["NS_ID"] %>"><%: r["NS_NewsName"] %></a> <%: Convert.ToDateTime(r["NS_AddTime"]).ToString("yyyy-MM-dd") %></li>
<% } %>
</ul>
<p><a href="/contributor.aspx">投稿</a></p>
<!-- #include virtual="/inc/bottom.inc" -->
