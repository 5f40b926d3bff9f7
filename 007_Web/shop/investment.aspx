<%@ Page Language="C#" Inherits="DRALEVIA.Page.shop.investment" %>
<!-- #include virtual="/inc/top.inc" -->
<!-- #include virtual="/inc/shop.inc" -->
<h2>招商信息</h2>
<p><%= infolinklist %></p>
<% foreach (System.Data.DataRow r in infolist.Rows) { %>
<p><a href="<%: config.WebURL %>search/sell.<%: config.Suffix %>?flag=<%: pageinfo.ModuleFlag %>&amp;infoid=<%: r["IBI_ID"] %>"><%: r["IBI_Title"] %></a> <%: Convert.ToDateTime(r["IBI_PublishDate"]).ToShortDateString() %></p>
<% } %>
<!-- #include virtual="/inc/pager.inc" -->
<!-- #include virtual="/inc/shopbottom.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
