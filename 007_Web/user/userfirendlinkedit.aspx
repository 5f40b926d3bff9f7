<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.userfirendlinkedit" %>
<!-- #include virtual="/inc/top.inc" -->
<h1><%: pageinfo.PageTitle %></h1>
<form method="post">
<p>网站名称 <input name="SiteName"> 网址 <input name="Url" value="http://"> 图标地址 <input name="LogoUrl"></p>
<p><input type="submit" value="添加"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
