<%@ Page Language="C#" Inherits="DRALEVIA.Page.job.index" %>
<!-- #include virtual="/inc/top.inc" -->
<h1><%: seo.Title %></h1>
<form method="get" action="list.aspx">
<p>职位 <input name="keyword"> 地区编号 <input name="areaid"> <input type="submit" value="搜索职位"></p>
</form>
<form method="get" action="resumelist.aspx">
<p>意向职位 <input name="jobkeyword"> 意向地区编号 <input name="hopecityid"> <input type="submit" value="搜索简历"></p>
</form>
<p><a href="sort.aspx">按职位类别浏览</a> <a href="list.aspx">全部职位</a> <a href="resumelist.aspx">全部简历</a></p>
<h2>职位类别</h2>
<ul class="label">{XY_job_type}</ul>
<h2>最新职位</h2>
<ul class="label">{XY_job_list}</ul>
<!-- #include virtual="/inc/bottom.inc" -->
