<%@ Page Language="C#" Inherits="DRALEVIA.Page.job.resume" %>
<!-- #include virtual="/inc/top.inc" -->
<script src="/js/forms.js"></script>
<p class="nav"><%= pageinfo.Navigation %></p>
<h1>个人简历</h1>
<div id="resume">
<p>意向职位：<%: resumeInfo.RE_Intentjob %> 意向地区：<%: ainfo.FullNameAll %> 期望月薪：<%: resumeInfo.RE_Intentpay %></p>
<p>学历：<%: resumeInfo.RE_Schoolage %> 毕业学校：<%: resumeInfo.RE_School %> 专业：<%: resumeInfo.RE_Speciality %> 毕业时间：<%: resumeInfo.RE_Gyear.ToShortDateString() %> 工作年限：<%: resumeInfo.RE_JobYear %></p>
<h2>工作经历</h2>
<p><%: resumeInfo.RE_Experience %></p>
<h2>自我介绍</h2>
<p><%: resumeInfo.RE_Resume %></p>
</div>
<!-- #include virtual="/inc/bottom.inc" -->
