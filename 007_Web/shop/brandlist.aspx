<%@ Page Language="C#" Inherits="DRALEVIA.Page.shop.brandlist" %>
<!-- #include virtual="/inc/top.inc" -->
<!-- #include virtual="/inc/shop.inc" -->
<h2>品牌</h2>
<% foreach (System.Data.DataRow r in infolist.Rows) { %>
<p><% if (r["At_Path"] != DBNull.Value) { %><img src="<%: r["S_URL"] %><%: r["At_Path"] %>" width="100"> <% } %><a href="<%: shopurl %>brandinfo<%: shopq %>&amp;id=<%: r["B_ID"] %>"><%: r["B_Type"] %></a> <%: Convert.ToDateTime(r["Addtime"]).ToShortDateString() %></p>
<% } %>
<!-- #include virtual="/inc/pager.inc" -->
<!-- #include virtual="/inc/shopbottom.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
