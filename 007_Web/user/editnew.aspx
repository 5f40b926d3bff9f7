<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.editnew" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function basicinfo() {} function which() {} function ch() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<form method="post" action="editnew.aspx?NS_ID=<%: newsinfo.NewsId %>&amp;isflag=1">
<p>标题 <input name="title" value="<%: newsinfo.Title %>"> 副标题 <input name="othertitle" value="<%: newsinfo.SubTitle %>"></p>
<p>栏目 <select name="hidTypeId"><% foreach (System.Data.DataRow c in DRALEVIA.Business.Utils.ExecuteTable("n_NewsTitleInfo", "NT_ID, NT_Name", "", "NT_ID", 0).Rows) { %>
<option value="<%: c["NT_ID"] %>"<%= DRALEVIA.Core.Utils.RemoveComma(newsinfo.TypeIds) == c["NT_ID"].ToString() ? " selected" : "" %>><%: c["NT_Name"] %></option><% } %></select>
 关键字 <input name="newskeyword" value="<%: newsinfo.Keyword %>"></p>
<p>作者 <input name="author" value="<%: newsinfo.Author %>"> 来源 <input name="laiyuan" value="<%: newsinfo.Origin %>"> 导读 <input name="daodu" value="<%: newsinfo.Leadin %>"></p>
<p>内容 <textarea name="dralevia"><%: newsinfo.Content %></textarea></p>
<p><label><input type="checkbox" name="ispinglun" value="1"<%= newsinfo.IsAllowComment ? " checked" : "" %>>允许评论</label></p>
<p><input type="submit" value="修改"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
