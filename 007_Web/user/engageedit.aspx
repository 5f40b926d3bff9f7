<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.engageedit" %>
<!-- #include virtual="/inc/top.inc" -->
<h1><%: pageinfo.PageTitle %></h1>
<% if (ei != null) { %>
<form method="post" action="engageedit.aspx?EI_ID=<%: EI_ID %>">
<p>招聘岗位 <input name="EI_Job" value="<%: ei.EI_Job %>"> 职位类别 <select name="engageaid"><% foreach (System.Data.DataRow r in DRALEVIA.Business.Utils.ExecuteTable("b_Post", "P_ID, P_Name", "", "P_ID", 0).Rows) { %><option value="<%: r["P_ID"] %>"<%= r["P_ID"].ToString() == ei.P_ID.ToString() ? " selected" : "" %>><%: r["P_Name"] %></option><% } %></select>
 部门 <input name="EI_Branch" value="<%: ei.EI_Branch %>"> 人数 <input name="EI_Number" value="<%: ei.EI_Number %>"></p>
<p>性别 <input name="EI_Sex" value="<%: ei.EI_Sex %>"> 年龄 <input name="EI_Age" value="<%: ei.EI_Age %>"> 学历 <input name="EI_Eb" value="<%: ei.EI_Eb %>">
 工作经验 <input name="EI_Experience" value="<%: ei.EI_Experience %>"> 薪水 <input name="EI_Pay" value="<%: ei.EI_Pay %>"></p>
<p>性质 <input name="EI_Type" value="<%: ei.EI_Type %>"> 户籍 <input name="EI_Nationality" value="<%: ei.EI_Nationality %>">
 工作地区编号 <input name="areatypeid" value="<%: ei.WorkAreaID %>"> 截止日期 <input name="EI_EndDate" value="<%: ei.EI_EndDate.ToString("yyyy-MM-dd") %>"></p>
<p>招聘要求 <textarea name="EI_Request"><%: ei.EI_Request %></textarea></p>
<p><input type="submit" value="修改"></p>
</form>
<% } else { %><p>信息不存在</p><% } %>
<!-- #include virtual="/inc/bottom.inc" -->
