<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.certificateinfo" %>
<!-- #include virtual="/inc/top.inc" -->
<script src="/js/forms.js"></script>
<h1><%: pageinfo.PageTitle %></h1>
<% if (mce != null) { %>
<% if (isaudited == "False") { %><p>审核：<%: causation %> <%: advice %></p><% } %>
<form method="post" enctype="multipart/form-data">
<p>证书名称 <input name="txtname" value="<%: name %>"> 发证机构 <input name="txtorgan" value="<%: organ %>"></p>
<p>类别 <select name="txttype"><% string[] types = { "资质证书", "荣誉证书", "认证证书", "其他证书" }; for (int i = 1; i <= 4; i++) { %><option value="<%: i %>"<%= mce.CE_Type == i ? " selected" : "" %>><%: types[i - 1] %></option><% } %></select>
 生效日期 <input name="txtbegin" value="<%: begin %>"> 截止日期 <input name="txtupto" value="<%: upto %>"> 添加时间 <%: addtime %></p>
<!-- #include virtual="/inc/upload.inc" -->
<p><input type="submit" value="修改"></p>
</form>
<% } %>
<!-- #include virtual="/inc/bottom.inc" -->
