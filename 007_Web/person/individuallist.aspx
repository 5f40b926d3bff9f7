<%@ Page Language="C#" Inherits="DRALEVIA.Page.person.individuallist" %>
<!-- #include virtual="/inc/top.inc" -->
<h1><%: pageinfo.PageTitle %></h1>
<p><% if (userinfo.imgurl != "") { %><img src="<%: userinfo.imgurl %>" width="120" alt=""> <% } %>姓名：<%: name %> 性别：<%: sex == "1" ? "男" : "女" %> 身份证：<%: code %></p>
<p>电话：<%: phone %> 手机：<%: mobil %> 电子邮箱：<%: uemail %></p>
<p>地区：<%: area %> 地址：<%: address %> 邮编：<%: postcode %></p>
<p><a href="individualinfo.aspx">修改</a> <a href="resume.aspx">我的简历</a></p>
<!-- #include virtual="/inc/bottom.inc" -->
