<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.brandadd" %>
<!-- #include virtual="/inc/top.inc" -->
<h1><%: pageinfo.PageTitle %></h1>
<form method="post" enctype="multipart/form-data">
<p>品牌类别编号 <input name="supplyid" value="1"></p>
<p>品牌名称 <input name="txtname"></p>
<p>说明 <textarea name="txtsm" rows="6" cols="60"></textarea></p>
<!-- #include virtual="/inc/upload.inc" -->
<p><input type="submit" value="发布"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
