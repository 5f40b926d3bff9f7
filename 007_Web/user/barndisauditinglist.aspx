<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.barndisauditinglist" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function businessinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<% string[] tabs = { "brandlist", "barndisauditinglist", "barndnotauditinglist" }; object[] counts = { auditedcount, auditingcount, notauditedcount };
   System.Data.DataTable rows = infolist; string idcol = "B_ID", titlecol = "B_Type", datecol = "Addtime", endcol = "", pausecol = "", searchname = "key", infotype = null;
   string editurl = "brandinfo.aspx?B_ID={0}"; string[] buttons = { "barnd=删除" }; %>
<!-- #include virtual="/inc/leadlist.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
