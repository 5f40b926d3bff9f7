<%@ Page Language="C#" Inherits="DRALEVIA.Page.person.receivemessageinfo" %>
<!-- #include virtual="/inc/top.inc" -->
<h1><%: pageinfo.PageTitle %></h1>
<script>function usermessageinfo() {}</script>
<h2><%: title %></h2>
<p><%: messagetime %></p>
<div class="content"><%: content %></div>
<% if (nousermessinfo == "") { %>
<p>公司 <%: companyname %> 联系人 <%: linman %> <%: sex %> 电话 <%: linkphone %> 传真 <%: linkfax %> 手机 <%: moblie %> 地址 <%: address %></p>
<form method="post" action="receivemessageinfo.aspx?M_ID=<%: Request.QueryString["M_ID"] %>">
<p>标题 <input type="text" name="messageinfotitle" value="<%: rtitle %>"></p>
<p><textarea name="rcontent"></textarea></p>
<p><input type="submit" value="回复"></p>
</form>
<% } %>
<p><a href="receivemessagelist.aspx">返回</a></p>
<!-- #include virtual="/inc/bottom.inc" -->
