<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.userannounce" %>
<!-- #include virtual="/inc/top.inc" -->
<h1><%: pageinfo.PageTitle %></h1>
<form method="post">
<p><textarea name="Content" rows="6" cols="60"><%: userinfo.shopannounce %></textarea>（600字以内）</p>
<p><input type="submit" value="保存"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
