<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.companysee" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>联系方式</h1>
<% if (info != null && info.UserId > 0) { %>
<p><%: info.Name %></p>
<p>联系人 <%: info.LinkMan %> 电话 <%: info.Telephone %> 手机 <%: info.Mobile %> 传真 <%: info.Fax %></p>
<p>地址 <%: info.Address %> 邮编 <%: info.Postcode %> 网址 <%: info.HomePage %></p>
<% } %>
<p><a href="companys.aspx">返回</a></p>
<!-- #include virtual="/inc/bottom.inc" -->
