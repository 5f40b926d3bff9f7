<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.buylistdated" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function businessinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<% string[] tabs = { "buylist", "buylistisauditing", "buylistnotauditing", "buylistdated" }; object[] counts = { auditedcount, auditingcount, notauditedcount, datedcount };
   System.Data.DataTable rows = infolist; string idcol = "SD_ID", titlecol = "SD_Title", datecol = "SD_PublishDate", endcol = "SD_EndDate", pausecol = "SD_IsSupply", searchname = "key";
   string editurl = "adv_post.aspx?ename=" + pageinfo.ModuleFlag + "&info_ID={0}"; string[] buttons = { "Supply=删除", "setadd=重发" }; %>
<!-- #include virtual="/inc/leadlist.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
