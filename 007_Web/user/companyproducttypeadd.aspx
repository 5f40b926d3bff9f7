<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.companyproducttypeadd" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function businessinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<form method="post">
<p>分类名称 <input name="name" value="<%: name %>"></p>
<p><input type="submit" value="保存"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
