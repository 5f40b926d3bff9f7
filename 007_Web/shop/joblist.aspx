<%@ Page Language="C#" Inherits="DRALEVIA.Page.shop.joblist" %>
<!-- #include virtual="/inc/top.inc" -->
<!-- #include virtual="/inc/shop.inc" -->
<h2>招聘</h2>
<% foreach (System.Data.DataRow r in infolist.Rows) { %>
<p><a href="<%: shopurl %>job<%: shopq %>&amp;id=<%: r["EI_ID"] %>"><%: r["EI_Job"] %></a> <%: r["EI_Branch"] %> <%: r["EI_Number"] %>人 <%: Convert.ToDateTime(r["EI_EndDate"]).ToShortDateString() %></p>
<% } %>
<!-- #include virtual="/inc/pager.inc" -->
<!-- #include virtual="/inc/shopbottom.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
