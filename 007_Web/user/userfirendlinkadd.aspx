<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.userfirendlinkadd" %>
<!-- #include virtual="/inc/top.inc" -->
<h1><%: pageinfo.PageTitle %></h1>
<% if (link != null) { %>
<form method="post">
<p>网站名称 <input name="SiteName" value="<%: link.SiteName %>"> 网址 <input name="Url" value="<%: link.Url %>"> 图标地址 <input name="LogoUrl" value="<%: link.LogoUrl %>"></p>
<p><input type="submit" value="修改"></p>
</form>
<% } %>
<!-- #include virtual="/inc/bottom.inc" -->
