<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.index" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function indexforminfo() {}</script>
<h1>企业会员中心</h1>
<p><%: userinfo.loginname %>（<%: userinfo.unitname %>） <img src="<%: userinfo.gradebigimgurl %>" alt="等级"> <a href="/Logout.aspx">退出</a></p>
<% if (!userinfo.isaudited) { %><p>审核：<%: userinfo.reason %> <%: userinfo.advice %></p><% } %>
<% if (!userinfo.activation) { %><p>帐号未激活 <a href="index.aspx?sendcode=true">重发激活码</a></p><% } %>
<p>新留言 <%: userinfo.messagecount %> 条，新系统消息 <%: userinfo.noseesysmsgcount %> 条，可查看联系方式 <%: userinfo.linkmannum %> 次</p>
<p>等级开始 <%: starttime %> 剩余天数 <%: days %> 现金 <%: cash %> 虚拟币 <%: dummymoney %></p>
<p><a href="receivemessagelist.aspx">留言</a> <a href="cashacount.aspx">帐户</a> <a href="edituserpassword.aspx">修改密码</a></p>
<p>发布信息：<%= pageinfo.UserCenterModule %></p>
<p>管理信息：<% foreach (System.Data.DataRow r in GetManageMenu().Rows) { %><a href="<%: r["link"] %>"><%: r["ModuleName"] %></a> <% } %></p>
<!-- #include virtual="/inc/bottom.inc" -->
