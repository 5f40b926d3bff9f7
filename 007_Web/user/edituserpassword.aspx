<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.edituserpassword" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function basicinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<form method="post" action="edituserpassword.aspx">
<p>原密码 <input type="password" name="oldpad"></p>
<p>新密码 <input type="password" name="pwd"></p>
<p><input type="submit" value="修改"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
