<%@ Page Language="C#" Inherits="DRALEVIA.Page.person.individualinfo" %>
<!-- #include virtual="/inc/top.inc" -->
<script src="/js/forms.js"></script>
<h1><%: pageinfo.PageTitle %></h1>
<form method="post" action="individualinfo.aspx" enctype="multipart/form-data">
<p>真实姓名 <input name="txtname" value="<%: userinfo.realname %>">
 <label><input type="radio" name="sext" value="1"<%= userinfo.sexbool ? " checked" : "" %>>男</label><label><input type="radio" name="sext" value="2"<%= userinfo.sexbool ? "" : " checked" %>>女</label>
 身份证 <input name="txtcode" value="<%: userinfo.idcode %>"></p>
<p>电话 <input name="txtphone" value="<%: userinfo.telephone %>"> 手机 <input name="txtMobile" value="<%: userinfo.mobile %>"> 电子邮箱 <input name="email" value="<%: userinfo.email %>"></p>
<p>地区编号 <input name="areatypeid" value="<%: userinfo.areaid %>"> 地址 <input name="txtaddress" value="<%: userinfo.address %>"> 邮编 <input name="txtpostcard" value="<%: userinfo.zipcode %>"></p>
<p>照片</p>
<!-- #include virtual="/inc/upload.inc" -->
<input type="hidden" name="type" value="update">
<p><input type="submit" value="保存"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
