<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.contributenewslist" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function basicinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<form method="post"><p>标题 <input name="key" value="<%: key %>"> <input type="submit" name="new" value="搜索"></p></form>
<form method="post">
<% foreach (System.Data.DataRow r in infolist.Rows) { %>
<p><input type="checkbox" name="sd_id" value="<%: r["NS_ID"] %>"> <%: r["NS_NewsName"] %> <%: Convert.ToDateTime(r["NS_AddTime"]).ToString("yyyy-MM-dd") %>
 <a href="editnew.aspx?NS_ID=<%: r["NS_ID"] %>">修改</a></p>
<% } %>
<!-- #include virtual="/inc/pager.inc" -->
<p><input type="submit" name="new" value="删除"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
