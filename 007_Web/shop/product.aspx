<%@ Page Language="C#" Inherits="DRALEVIA.Page.shop.product" %>
<!-- #include virtual="/inc/top.inc" -->
<!-- #include virtual="/inc/shop.inc" -->
<h2>产品展示</h2>
<% foreach (System.Data.DataRow r in infolist.Rows) { %>
<p><img src="<%: GetInfoImgHref(r["infoId"].ToString()) %>" width="100"> <a href="<%: config.WebURL %>search/sell.<%: config.Suffix %>?flag=offer&amp;infoid=<%: r["infoId"] %>"><%: r["infoTitle"] %></a> <%: Convert.ToDateTime(r["addtime"]).ToShortDateString() %></p>
<% } %>
<!-- #include virtual="/inc/pager.inc" -->
<!-- #include virtual="/inc/shopbottom.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
