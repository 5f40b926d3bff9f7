<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.uploadbanner" %>
<!-- #include virtual="/inc/top.inc" -->
<h1><%: pageinfo.PageTitle %></h1>
<form method="post" enctype="multipart/form-data">
<!-- #include virtual="/inc/upload.inc" -->
<p><input type="submit" value="上传"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
