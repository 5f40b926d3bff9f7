<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.showlist" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function businessinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<% string[] tabs = { "showlist", "showisauditing", "shownotauditing", "exhibitionlistdated" }; object[] counts = { AuditedCount, IsAuditedCount, IsNotAuditedCount, showlistdatedcount };
   string idcol = "SHI_ID", titlecol = "SHI_Title", datecol = "SHI_AddTime", endcol = "SHI_InfoEndTime", pausecol = "SHI_Pause", searchname = "productname", infotype = null, editurl = ""; System.Data.DataTable rows = DT; string[] buttons = { "show=删除", "show=暂停", "show=启用" }; %>
<!-- #include virtual="/inc/leadlist.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
