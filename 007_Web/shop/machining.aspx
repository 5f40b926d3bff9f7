<%@ Page Language="C#" Inherits="DRALEVIA.Page.shop.machining" %>
<!-- #include virtual="/inc/top.inc" -->
<!-- #include virtual="/inc/shop.inc" -->
<h2>加工信息</h2>
<p><%= infolinklist %></p>
<% foreach (System.Data.DataRow r in infolist.Rows) { %>
<p><a href="<%: config.WebURL %>search/sell.<%: config.Suffix %>?flag=<%: pageinfo.ModuleFlag %>&amp;infoid=<%: r["SD_ID"] %>"><%: r["SD_Title"] %></a> <%: Convert.ToDateTime(r["SD_PublishDate"]).ToShortDateString() %></p>
<% } %>
<!-- #include virtual="/inc/pager.inc" -->
<!-- #include virtual="/inc/shopbottom.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
