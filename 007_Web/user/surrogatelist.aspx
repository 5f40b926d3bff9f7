<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.surrogatelist" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function businessinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<% string[] tabs = { "surrogatelist", "surrogateisauditinglist", "surrogatenotauditinglist", "servicelistdated" }; object[] counts = { auditedcount, auditingcount, notauditedcount, datedcount };
   System.Data.DataTable rows = infolist; string idcol = "S_ID", titlecol = "S_Title", datecol = "S_AddTime", endcol = "S_EndTime", pausecol = "S_Pause", searchname = "key";
   string editurl = "adv_post.aspx?ename=" + pageinfo.ModuleFlag + "&info_ID={0}"; string[] buttons = { "surrogate=删除", "surrogate=暂停", "surrogate=启用", "surrogate=刷新" }; %>
<!-- #include virtual="/inc/leadlist.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
