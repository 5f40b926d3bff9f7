<%@ Page Language="C#" Inherits="DRALEVIA.Page.shop.cred" %>
<!-- #include virtual="/inc/top.inc" -->
<!-- #include virtual="/inc/shop.inc" -->
<h2>诚信档案</h2>
<p>资料完善度 <%: formation %></p>
<% string[] credtitles = { "资质证书", "荣誉证书", "认证证书", "其他证书" }; System.Data.DataTable[] credtables = { dts, dtj, dtc, dtq };
   for (int i = 0; i < 4; i++) { %>
<h3><%: credtitles[i] %></h3>
<% foreach (System.Data.DataRow r in credtables[i].Rows) { %>
<p><% if (r["At_Path"] != DBNull.Value) { %><img src="<%: r["S_URL"] %><%: r["At_Path"] %>" width="100"> <% } %><%: r["CE_Name"] %> <%: r["CE_Organ"] %> <%: Convert.ToDateTime(r["CE_Begin"]).ToShortDateString() %> 至 <%: Convert.ToDateTime(r["CE_Upto"]).ToShortDateString() %></p>
<% } } %>
<!-- #include virtual="/inc/shopbottom.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
