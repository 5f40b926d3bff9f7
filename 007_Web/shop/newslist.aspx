<%@ Page Language="C#" Inherits="DRALEVIA.Page.shop.newslist" %>
<!-- #include virtual="/inc/top.inc" -->
<!-- #include virtual="/inc/shop.inc" -->
<h2>公司新闻</h2>
<% foreach (System.Data.DataRow r in infolist.Rows) { %>
<p><a href="<%: shopurl %>newsinfo<%: shopq %>&amp;id=<%: r["N_ID"] %>"><%: r["N_title"] %></a> <%: Convert.ToDateTime(r["N_AddTime"]).ToShortDateString() %></p>
<% } %>
<!-- #include virtual="/inc/pager.inc" -->
<!-- #include virtual="/inc/shopbottom.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
