<%@ Page Language="C#" Inherits="xymanage_login" %>
<!DOCTYPE html>
<html><head><title>后台登录</title><meta charset="utf-8"></head>
<body>
<h1>后台登录</h1>
<p class="error"><%: message %></p>
<form method="post">
<p>用户名 <input name="username"></p>
<p>密码 <input type="password" name="password"></p>
<p><input type="submit" value="登录"></p>
</form>
</body></html>
