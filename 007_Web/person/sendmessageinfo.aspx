<%@ Page Language="C#" Inherits="DRALEVIA.Page.person.sendmessageinfo" %>
<!-- #include virtual="/inc/top.inc" -->
<h1><%: pageinfo.PageTitle %></h1>
<h2><%: title %></h2>
<p><%: messagetime %> <%: HasReply %></p>
<div class="content"><%: content %></div>
<p>公司 <%: companyname %> 联系人 <%: linkman %> <%: sex %> 电话 <%: linkphone %> 手机 <%: mobile %> 邮箱 <%: Email %></p>
<p><a href="sendmessagelist.aspx">返回</a></p>
<!-- #include virtual="/inc/bottom.inc" -->
