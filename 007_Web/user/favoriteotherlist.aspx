<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.favoriteotherlist" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function messageinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<p><a href="favoritelist.aspx">供应信息</a> <a href="favoriteallbusinesslist.aspx">全部商业信息</a> <a href="favoriteotherlist.aspx">其它信息</a></p>
<form method="post">
<table>
<% foreach (System.Data.DataRow r in infolist.Rows) { %>
<tr class="row"><td><input type="checkbox" name="sd_id" value="<%: r["Fa_ID"] %>"></td><td><a href="<%: r["Fa_URL"] %>"><%: r["Fa_Title"] %></a></td><td><%: r["At_PulishDate"] %></td></tr>
<% } %>
</table>
<!-- #include virtual="/inc/pager.inc" -->
<p><input type="submit" name="buy" value="删除"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
