<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.engageadd" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function inviteinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<form method="post" action="engageadd.aspx">
<p>招聘岗位 <input name="EI_Job"> 职位类别 <select name="engageaid"><% foreach (System.Data.DataRow r in DRALEVIA.Business.Utils.ExecuteTable("b_Post", "P_ID, P_Name", "", "P_ID", 0).Rows) { %><option value="<%: r["P_ID"] %>"><%: r["P_Name"] %></option><% } %></select>
 部门 <input name="EI_Branch"> 人数 <input name="EI_Number" value="1"></p>
<p>性别 <input name="EI_Sex"> 年龄 <input name="EI_Age"> 学历 <input name="EI_Eb"> 工作经验 <input name="EI_Experience"> 薪水 <input name="EI_Pay"></p>
<p>性质 <select name="EI_Type"><option>全职</option><option>兼职</option></select> 户籍 <input name="EI_Nationality">
 工作地区编号 <input name="areatypeid"> 截止日期 <input name="EI_EndDate" value="<%: DateTime.Now.AddMonths(1).ToString("yyyy-MM-dd") %>"></p>
<p>招聘要求 <textarea name="EI_Request"></textarea></p>
<% if (eu != null) { %><p>联系人：<%: eu.LinkMan %> 电话：<%: eu.Telephone %> 传真：<%: eu.Fax %></p><% } %>
<p><input type="submit" value="发布"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
