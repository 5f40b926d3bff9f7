<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.postadministratormessage" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function messageinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<form method="post" action="postadministratormessage.aspx">
<p><select name="type"><option value="1">求助</option><option value="2">建议</option><option value="3">投诉</option><option value="4">表扬</option><option value="5">业务联系</option><option value="6">升级会员</option></select>
标题 <input type="text" name="messtitle"></p>
<p><textarea name="admincontent"></textarea></p>
<p><input type="submit" value="留言"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
