<%@ Page Language="C#" Inherits="DRALEVIA.Page.getpassword" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>找回密码</h1>
<form method="post">
<p>用户名 <input name="username"></p>
<p>注册时问题的答案 <input name="answer"></p>
<p>注册邮箱 <input name="email"></p>
<p><input type="submit" value="发送新密码"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
