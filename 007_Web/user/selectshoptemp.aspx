<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.selectshoptemp" %>
<!-- #include virtual="/inc/top.inc" -->
<h1><%: pageinfo.PageTitle %></h1>
<form method="post">
<% foreach (System.Data.DataRow r in infolist.Rows) { %>
<p><label><input type="radio" name="tempname" value="<%: r["filename"] %>"<%= r["filename"].ToString() == tempname ? " checked" : "" %>> <%: r["cname"] %></label>
 <% if (r["img"] != DBNull.Value) { %><img src="<%: r["img"] %>" width="120"><% } %>
 作者 <%: r["author"] %> 版本 <%: r["ver"] %> <%: r["createdate"] %> <%: r["copyright"] %></p>
<% } %>
<p><input type="submit" value="选用"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
