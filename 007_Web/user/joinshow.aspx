<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.joinshow" %>
<!-- #include virtual="/inc/top.inc" -->
<h1><%: title %></h1>
<p>申请时间 <%: addtime %> 加盟地区 <%: areas %> 原有产品 <%: quondamproduct %></p>
<p><%: content %></p>
<p>公司 <%: companyname %></p>
<% if (ismessage == 1) { %><p>联系人 <%: linman %> 电话 <%: linkphone %> 传真 <%: linkfax %> 手机 <%: moblie %> 地址 <%: address %> 邮箱 <%: email %></p><% } %>
<p><a href="joinlist.aspx">返回</a></p>
<!-- #include virtual="/inc/bottom.inc" -->
