<%@ Page Language="C#" Inherits="DRALEVIA.Page.shop.job" %>
<!-- #include virtual="/inc/top.inc" -->
<!-- #include virtual="/inc/shop.inc" -->
<script src="/js/leads.js"></script>
<h2><%: jobinfo.JobTitle %></h2>
<p>浏览次数：<span id="clicknum"></span></p>
<p>职位 <%: jobinfo.PostName %> 部门 <%: jobinfo.JobBranch %> 人数 <%: jobinfo.Number %> 性别 <%: jobinfo.Sex %> 年龄 <%: jobinfo.Age %> 学历 <%: jobinfo.Education %></p>
<p>经验 <%: jobinfo.Experience %> 月薪 <%: jobinfo.Pay %> 性质 <%: jobinfo.JobType %> 截止 <%: jobinfo.EndDate.ToShortDateString() %></p>
<div class="content"><%: jobinfo.Request %></div>
<% if (canapply) { %><form method="post" action="<%: shopurl %>job<%: shopq %>&amp;id=<%: jobinfo.EI_ID %>"><p><input type="submit" value="应聘该职位"></p></form><% } %>
<h3>其他职位</h3>
<% foreach (System.Data.DataRow r in GetOtherJob().Rows) { %><p><a href="<%: shopurl %>job<%: shopq %>&amp;id=<%: r["EI_ID"] %>"><%: r["EI_Job"] %></a></p><% } %>
<!-- #include virtual="/inc/shopbottom.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
