<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.businessnotaudtiinglist" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function businessinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<% string[] tabs = { "businesslist", "businessisauditinglist", "businessnotaudtiinglist", "businessdated" }; object[] counts = { auditedcount, auditingcount, notauditedcount, datedcount };
   System.Data.DataTable rows = infolist; string idcol = "IBI_ID", titlecol = "IBI_Title", datecol = "IBI_PublishDate", endcol = "IBI_EndTime", pausecol = "IBI_Pause", searchname = "key";
   string editurl = "adv_post.aspx?ename=" + pageinfo.ModuleFlag + "&info_ID={0}"; string[] buttons = { "business=删除" }; %>
<!-- #include virtual="/inc/leadlist.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
