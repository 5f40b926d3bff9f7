<%@ Page Language="C#" Inherits="DRALEVIA.Page.person.resume" %>
<!-- #include virtual="/inc/top.inc" -->
<script src="/js/forms.js"></script>
<h1><%: pageinfo.PageTitle %></h1>
<form method="post" action="resume.aspx">
<p>毕业学校 <input name="schoolname" value="<%: school %>"> 专业 <input name="Speciality" value="<%: Speciality %>"> 毕业时间 <input name="Gyear" value="<%: Gyear == "" ? DateTime.Now.ToString("yyyy-MM-dd") : Gyear %>"></p>
<p>学历 <input name="Schoolage" value="<%: Schoolage %>"> 工作年限 <input name="JobYear" value="<%: JobYear %>"></p>
<p>意向职位 <input name="Intentjob" value="<%: Intentjob %>"> 期望月薪 <input name="Intentpay" value="<%: Intentpay %>"> 意向地区编号 <input name="areatypeid" value="<%: AreaID %>"> <span id="intentadd"><%: Intentadd %></span></p>
<p>工作经历 <textarea name="Experience"><%: Experience %></textarea></p>
<p>自我介绍 <textarea name="txtResume"><%: ResumeInfo %></textarea></p>
<p><input type="submit" value="保存"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
