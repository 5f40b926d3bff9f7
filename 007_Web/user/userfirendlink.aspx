<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.userfirendlink" %>
<!-- #include virtual="/inc/top.inc" -->
<h1><%: pageinfo.PageTitle %></h1>
<p><a href="userfirendlinkedit.aspx">新增友情链接</a></p>
<form method="post">
<% foreach (System.Data.DataRow r in infolist.Rows) { %>
<p><input type="checkbox" name="sd_id" value="<%: r["LinkId"] %>"> <a href="<%: r["URL"] %>"><%: r["SiteName"] %></a> <a href="userfirendlinkadd.aspx?LinkId=<%: r["LinkId"] %>">修改</a></p>
<% } %>
<!-- #include virtual="/inc/pager.inc" -->
<p><input type="submit" value="删除"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
