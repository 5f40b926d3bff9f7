<%@ Page Language="C#" Inherits="DRALEVIA.Page.post" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>发布商业信息</h1>
<% if (moduleName == "") { %>
<ul><% foreach (DRALEVIA.Configuration.ModuleInfo m in moduleItems) { %><li><a href="post.aspx?module=<%: m.EName %>"><%: m.CName %></a></li><% } %></ul>
<% } else { %>
<form method="post" action="post_input.aspx?module=<%: Server.UrlEncode(moduleName) %>">
<p><label><input type="radio" name="userType" value="user" checked>会员登录</label> 用户名 <input name="username"> 密码 <input type="password" name="userpwd"></p>
<p><label><input type="radio" name="userType" value="guest">游客注册</label> 用户名 <input name="guestusername"> 密码 <input type="password" name="guestuserpwd">
 公司 <input name="unitname"> 联系人 <input name="linkman"> 电话 <input name="telephone"> 手机 <input name="mobile"> 邮箱 <input name="email"></p>
<% if (webInfo.IsEnabledValidateCode(DRALEVIA.Configuration.ValidateCodeItem.InfoPost)) { %><p>验证码 <input name="vcode"> <img src="/Common/webservice.ashx?AC=xy001" alt="验证码"></p><% } %>
<p><input type="submit" value="下一步"></p>
</form>
<% } %>
<!-- #include virtual="/inc/bottom.inc" -->
