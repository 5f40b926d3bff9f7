<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.brandupdate" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function businessinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<form method="post" enctype="multipart/form-data">
<p>品牌类别编号 <input name="supplyid" value="<%: brandinfo.SortID %>"></p>
<p>品牌名称 <input name="txtname" value="<%: brandinfo.Title %>"></p>
<p>说明 <textarea name="txtsm" rows="6" cols="60"><%: brandinfo.InfoContent %></textarea></p>
<!-- #include virtual="/inc/upload.inc" -->
<p><input type="submit" value="修改"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
