<%@ Page Language="C#" Inherits="DRALEVIA.Page.job.sort" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>职位类别</h1>
<ul>
<% foreach (System.Data.DataRow r in DRALEVIA.Business.Utils.ExecuteTable("b_Post", "P_ID, P_Name, P_ParentID", "", "P_ParentID, P_ID", 0).Rows) { %>
<li><% if (Convert.ToInt32(r["P_ParentID"]) > 0) { %>&nbsp;&nbsp;<% } %><a href="list.aspx?typeid=<%: r["P_ID"] %>"><%: r["P_Name"] %></a></li>
<% } %>
</ul>
<!-- #include virtual="/inc/bottom.inc" -->
