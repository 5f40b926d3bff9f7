<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.engageinfo" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function inviteinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<% if (ei != null) { %>
<h2><%: ei.EI_Job %></h2>
<p>职位类别：<%: ei.P_Name %> 部门：<%: ei.EI_Branch %> 人数：<%: ei.EI_Number %> 性质：<%: ei.EI_Type %></p>
<p>性别：<%: ei.EI_Sex %> 年龄：<%: ei.EI_Age %> 学历：<%: ei.EI_Eb %> 工作经验：<%: ei.EI_Experience %> 薪水：<%: ei.EI_Pay %> 户籍：<%: ei.EI_Nationality %></p>
<p>工作地区：<%: new DRALEVIA.Business.Area().GetItem(ei.WorkAreaID).FullNameAll %> 发布日期：<%: ei.EI_AddDate.ToShortDateString() %> 截止日期：<%: ei.EI_EndDate.ToShortDateString() %></p>
<p>招聘要求：<%: ei.EI_Request %></p>
<p><a href="engageedit.aspx?EI_ID=<%: ei.EI_ID %>">修改</a> <a href="resumelist.aspx?ei_id=<%: ei.EI_ID %>">收到的简历</a></p>
<% } else { %><p>信息不存在</p><% } %>
<!-- #include virtual="/inc/bottom.inc" -->
