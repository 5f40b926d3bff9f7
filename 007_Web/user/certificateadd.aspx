<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.certificateadd" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function basicinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<form method="post" enctype="multipart/form-data">
<p>证书名称 <input name="txtname"> 发证机构 <input name="txtorgan"></p>
<p>类别 <select name="txttype"><option value="1">资质证书</option><option value="2">荣誉证书</option><option value="3">认证证书</option><option value="4">其他证书</option></select>
 生效日期 <input name="txtbegin"> 截止日期 <input name="txtupto"></p>
<!-- #include virtual="/inc/upload.inc" -->
<p><input type="submit" value="发布"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
