<%@ Page Language="C#" Inherits="DRALEVIA.Page.shop.exhibition" %>
<!-- #include virtual="/inc/top.inc" -->
<!-- #include virtual="/inc/shop.inc" -->
<p><% if (gradeimgurl != "") { %><img src="<%: gradeimgurl %>" alt="等级"> <% } %>第 <%: year %> 年 <a href="<%: config.WebURL %>shop/introduction.<%: config.Suffix %>?u_name=<%: HttpUtility.UrlEncode(eu.LoginName) %>">公司介绍</a></p>
<h2>展会</h2>
<% foreach (System.Data.DataRow r in dt.Rows) { %>
<p><a href="<%: config.WebURL %>exhibition/info.<%: config.Suffix %>?infoid=<%: r["SHI_ID"] %>"><%: r["SHI_Title"] %></a> <%: Convert.ToDateTime(r["SHI_Addtime"]).ToShortDateString() %></p>
<% } %>
<!-- #include virtual="/inc/pager.inc" -->
<!-- #include virtual="/inc/shopbottom.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
