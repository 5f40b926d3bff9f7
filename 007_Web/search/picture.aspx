<%@ Page Language="C#" Inherits="DRALEVIA.Page.search.picture" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>图片浏览</h1>
<p><a href="<%: strmurl %>"><%: strmname %></a> &gt; <a href="<%: url %>">返回信息</a></p>
<p><img src="<%: imgurl %>"></p>
<% foreach (System.Data.DataRow r in dtimg.Rows) { %><a href="picture.aspx?flag=<%: Request.QueryString["flag"] %>&amp;at_id=<%: r["At_ID"] %>"><img src="<%: r["S_URL"] %><%: r["At_Path"] %>" width="100"></a> <% } %>
<!-- #include virtual="/inc/bottom.inc" -->
