<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.uploadimage" %>
<!-- #include virtual="/inc/top.inc" -->
<h1><%: pageinfo.PageTitle %></h1>
<% if (userinfo.logo != "") { %><p><img src="<%: userinfo.logo %>" width="200"></p><% } %>
<form method="post" enctype="multipart/form-data">
<!-- #include virtual="/inc/upload.inc" -->
<p><input type="submit" value="上传"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
