<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.companyproducttype" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function businessinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<p><a href="companyproducttypeadd.aspx">添加分类</a> <a href="companyproducttype.aspx?stat=yes">统计信息数</a></p>
<form method="post">
<% if (infolist != null) { foreach (System.Data.DataRow r in infolist.Rows) { %>
<p><input type="checkbox" name="sd_id" value="<%: r["ID"] %>"> <%: r["Ptname"] %>（<%: r["InfoNum"] %>） <a href="companyproducttypeadd.aspx?id=<%: r["ID"] %>">修改</a></p>
<% } } %>
<p><input type="submit" name="new" value="删除"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
