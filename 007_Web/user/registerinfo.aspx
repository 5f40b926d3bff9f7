<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.registerinfo" %>
<!-- #include virtual="/inc/top.inc" -->
<h1><%: pageinfo.PageTitle %></h1>
<table>
<tr><th>公司名称</th><td><%= unitname %></td><th>公司类别</th><td><%= unittype %></td></tr>
<tr><th>联系人</th><td><%= linkman %> <%= sex %></td><th>职位</th><td><%= post %> <%= department %></td></tr>
<tr><th>电话</th><td><%= telephone %></td><th>传真</th><td><%= fax %></td></tr>
<tr><th>手机</th><td><%= mobile %></td><th>Email</th><td><%= email %></td></tr>
<tr><th>地区</th><td><%= areaname %></td><th>地址</th><td><%= address %> <%= zipcode %></td></tr>
<tr><th>网址</th><td><%= homepage %></td><th>主营</th><td><%= supplypro %></td></tr>
<% if (isenablediM) { %><tr><th><%: imname %></th><td colspan="3"></td></tr><% } %>
</table>
<!-- #include virtual="/inc/bottom.inc" -->
