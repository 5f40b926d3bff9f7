<%@ Page Language="C#" Inherits="DRALEVIA.Page.login" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>会员登录</h1>
<form method="post">
<input type="hidden" name="surl" value="<%: surl %>">
<p>用户名 <input name="username"></p>
<p>密码 <input type="password" name="userpwd"></p>
<p><input type="submit" value="登录"> <a href="register.aspx">注册</a> <a href="getpassword.aspx">忘记密码</a></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
