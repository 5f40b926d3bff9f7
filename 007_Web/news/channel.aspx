<%@ Page Language="C#" Inherits="DRALEVIA.Page.news.channel" %>
<!-- #include virtual="/inc/top.inc" -->
<p><%= pageinfo.Navigation %></p>
<% if (pageinfo.StrPageSeachWhere != "") {
   int total;
   System.Data.DataTable list = DRALEVIA.Business.Utils.GetPaginationData("n_News", "NS_ID", "NS_ID, NS_NewsName, NS_AddTime", "NS_ID desc",
       pageinfo.StrPageSeachWhere, pageinfo.PageSize, pageinfo.PageIndex, out total);
   ListPage(pageinfo.PageIndex, pageinfo.PageURL); %>
<ul>
<% foreach (System.Data.DataRow r in list.Rows) { %>
<li><a href="content.aspx?ns_id=<%: r["NS_ID"] %>"><%: r["NS_NewsName"] %></a> <%: Convert.ToDateTime(r["NS_AddTime"]).ToString("yyyy-MM-dd") %></li>
<% } %>
</ul>
<!-- #include virtual="/inc/pager.inc" -->
<% } %>
<!-- #include virtual="/inc/bottom.inc" -->
