<%@ Page Language="C#" Inherits="DRALEVIA.Page.person.postadministratormessage" %>
<!-- #include virtual="/inc/top.inc" -->
<h1><%: pageinfo.PageTitle %></h1>
<form method="post" action="postadministratormessage.aspx">
<p>标题 <input type="text" name="messtitle"></p>
<p><textarea name="admincontent"></textarea></p>
<p><input type="submit" value="留言"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
