<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.userfirendlink" %>
<!-- #include virtual="/inc/top.inc" -->
<h1><%: pageinfo.PageTitle %></h1>
<form method="post">
<% foreach (System.Data.DataRow r in infolist.Rows) { %>
<p><input type="checkbox" name="sd_id" value="<%: r["LinkId"] %>"> <a href="<%: r["URL"] %>"><%: r["SiteName"] %></a></p>
<% } %>
<!-- #include virtual="/inc/pager.inc" -->
<p><input type="submit" value="删除"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
