<%@ Page Language="C#" Inherits="DRALEVIA.Page.post_result" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>发布商业信息</h1>
<p id="message"><%= message %></p>
<p><a href="post.aspx">继续发布</a> <a href="user/index.aspx">会员中心</a></p>
<!-- #include virtual="/inc/bottom.inc" -->
