<%@ Page Language="C#" Inherits="DRALEVIA.Page.shop.service" %>
<!-- #include virtual="/inc/top.inc" -->
<!-- #include virtual="/inc/shop.inc" -->
<h2>服务信息</h2>
<p><%= infolinklist %></p>
<% foreach (System.Data.DataRow r in infolist.Rows) { %>
<p><a href="<%: config.WebURL %>search/sell.<%: config.Suffix %>?flag=<%: pageinfo.ModuleFlag %>&amp;infoid=<%: r["S_ID"] %>"><%: r["S_Title"] %></a> <%: Convert.ToDateTime(r["S_Addtime"]).ToShortDateString() %></p>
<% } %>
<!-- #include virtual="/inc/pager.inc" -->
<!-- #include virtual="/inc/shopbottom.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
