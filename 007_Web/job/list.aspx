<%@ Page Language="C#" Inherits="DRALEVIA.Page.job.list" %>
<!-- #include virtual="/inc/top.inc" -->
<script src="/js/forms.js"></script>
<%-- 页面类拼好条件 pageinfo.StrPageSeachWhere（列表标签所用），此处按它分页列出 XYV_Engageinfo（回发时没有条件，不列出） --%>
<% string where = pageinfo.StrPageSeachWhere == "" ? "1=0" : pageinfo.StrPageSeachWhere; int total;
   System.Data.DataTable jobs = DRALEVIA.Business.Utils.GetPaginationData("XYV_Engageinfo", "EI_ID", "*", "EI_AddDate desc", where, 20, pageinfo.PageIndex, out total);
   pageinfo.NumPage = Pager(pageinfo.PageIndex, pageinfo.PageURL, total, 20, true); %>
<h1>招聘职位</h1>
<form method="get" action="list.aspx">
<p>关键字 <input name="keyword" value="<%: pageinfo.SearchKey %>"> 职位类别编号 <input name="typeid"> 地区编号 <input name="areaid">
 发布 <select name="date"><option value="0">不限</option><option value="1">今天</option><option value="3">三天内</option><option value="7">一周内</option><option value="30">一月内</option></select>
 <select name="jobType"><option value="-1">不限</option><option value="1">全职</option><option value="0">兼职</option></select>
 <input type="submit" value="搜索"></p>
</form>
<table>
<tr><th>职位</th><th>类别</th><th>企业</th><th>工作地区</th><th>薪水</th><th>性质</th><th>发布日期</th></tr>
<% foreach (System.Data.DataRow r in jobs.Rows) { %>
<tr><td><a href="/shop/job.aspx?u_name=<%: r["U_Name"] %>&amp;id=<%: r["EI_ID"] %>"><%: r["EI_Job"] %></a></td><td><%: r["P_Name"] %></td><td><%: r["UI_Name"] %></td>
<td><%: r["AreaName"] %></td><td><%: r["EI_Pay"] %></td><td><%: r["EI_Type"] %></td><td><%: ((DateTime)r["EI_AddDate"]).ToShortDateString() %></td></tr>
<% } %>
</table>
<!-- #include virtual="/inc/pager.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
