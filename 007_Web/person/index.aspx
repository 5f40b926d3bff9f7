<%@ Page Language="C#" Inherits="DRALEVIA.Page.person.index" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>个人会员中心</h1>
<p><img src="<%: imgurl %>" alt=""> <%: userinfo.loginname %>（<%: userinfo.realname %>） <a href="/Logout.aspx">退出</a></p>
<p>注册时间 <%: starttime %> 新留言 <%: messagecount %> 条 投递简历 <%: resumecounts %> 份（<%: resumecount %>）</p>
<p>现金 <%: cash %> <%: WI_WebMoney %> <%: dummymoney %>（注册送 <%: WI_UserHortation %>，登录送 <%: WI_LoginHortation %>，刷新信息送 <%: WI_RefurbishInfo %>，发布信息送 <%: WI_AddInfo %>）</p>
<p><a href="receivemessagelist.aspx">留言</a> <a href="cashacount.aspx">帐户</a> <a href="edituserpassword.aspx">修改密码</a></p>
<!-- #include virtual="/inc/bottom.inc" -->
