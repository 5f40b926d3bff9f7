<%@ Page Language="C#" Inherits="DRALEVIA.Page.contributor" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>投稿</h1>
<form method="post" action="contributor.aspx">
<p>标题 <input name="title"> 栏目 <select name="hidTypeId"><% foreach (System.Data.DataRow c in DRALEVIA.Business.Utils.ExecuteTable("n_NewsTitleInfo", "NT_ID, NT_Name", "", "NT_ID", 0).Rows) { %>
<option value="<%: c["NT_ID"] %>"><%: c["NT_Name"] %></option><% } %></select></p>
<p>关键字 <input name="newskeyword"> 作者 <input name="author" value="<%: author %>"> 来源 <input name="origin" value="<%: origin %>"> 地区 <input name="areaid"></p>
<p>内容 <textarea name="dralevia"></textarea></p>
<p><label><input type="checkbox" name="iscomment" value="1" checked>允许评论</label></p>
<% if (webInfo.IsEnabledValidateCode(DRALEVIA.Configuration.ValidateCodeItem.News)) { %>
<p>验证码 <input name="vcode"> <script src="/Common/webservice.ashx?AC=xy001"></script>
<script>document.write(decodeURIComponent((document.cookie.match(/(?:^|; )VNum=([^;]*)/) || ["", ""])[1]));</script></p>
<% } %>
<p><input type="submit" value="投稿"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
