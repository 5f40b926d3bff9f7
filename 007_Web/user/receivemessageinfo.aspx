<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.receivemessageinfo" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function usermessageinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<% if (ismessage == "1") { %><p>您所在的会员等级不能查看此留言。</p><% } else { %>
<h2><%: title %></h2>
<p><%: messagetime %></p>
<div class="content"><%: content %></div>
<% if (nousermessinfo == "" || linman != "") { %>
<p>公司 <%: companyname %> 联系人 <%: linman %> <%: sex %> 电话 <%: linkphone %> 传真 <%: linkfax %> 手机 <%: moblie %> 地址 <%: address %> 邮箱 <%: email %></p>
<% } if (nousermessinfo == "") { %>
<form method="post" action="receivemessageinfo.aspx?M_ID=<%: Request.QueryString["M_ID"] %>">
<p>标题 <input type="text" name="messageinfotitle" value="<%: rtitle %>"></p>
<p><textarea name="rcontent"></textarea></p>
<p><input type="submit" value="回复"></p>
</form>
<% } } %>
<p><a href="receivemessagelist.aspx">返回</a></p>
<!-- #include virtual="/inc/bottom.inc" -->
