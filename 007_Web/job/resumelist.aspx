<%@ Page Language="C#" Inherits="DRALEVIA.Page.job.resumelist" %>
<!-- #include virtual="/inc/top.inc" -->
<script src="/js/forms.js"></script>
<%-- 页面类拼好条件 pageinfo.StrPageSeachWhere（列表标签所用），此处按它分页列出 XYV_Resume（回发时没有条件，不列出） --%>
<% string where = pageinfo.StrPageSeachWhere == "" ? "1=0" : pageinfo.StrPageSeachWhere; int total;
   System.Data.DataTable resumes = DRALEVIA.Business.Utils.GetPaginationData("XYV_Resume", "RE_ID", "*", "RE_ID desc", where, 20, pageinfo.PageIndex, out total);
   pageinfo.NumPage = Pager(pageinfo.PageIndex, pageinfo.PageURL, total, 20, true); %>
<h1>人才简历</h1>
<form method="get" action="resumelist.aspx">
<p>意向职位 <input name="jobkeyword" value="<%: pageinfo.SearchKey %>"> 意向地区编号 <input name="hopecityid"> 学历 <input name="Schoolage"> 工作年限 <input name="JobYear"></p>
<p>期望月薪 <input name="Intentpay2"> 至 <input name="Intentpay1"> 毕业学校 <input name="schoolname"> <input type="submit" value="搜索"></p>
</form>
<table>
<tr><th>姓名</th><th>意向职位</th><th>意向地区</th><th>学历</th><th>工作年限</th><th>期望月薪</th></tr>
<% foreach (System.Data.DataRow r in resumes.Rows) { %>
<tr><td><a href="resume.aspx?id=<%: r["U_ID"] %>"><%: r["UI_Name"] %></a></td><td><%: r["RE_Intentjob"] %></td><td><%: r["AreaName"] %></td>
<td><%: r["RE_Schoolage"] %></td><td><%: r["RE_JobYear"] %></td><td><%: r["RE_Intentpay"] %></td></tr>
<% } %>
</table>
<!-- #include virtual="/inc/pager.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
