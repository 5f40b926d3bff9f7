<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.resumeinfo" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function inviteinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<p><img src="<%: imgurl %>" width="120" alt=""> 姓名：<%: name %> 性别：<%: sex %> 身份证：<%: code %></p>
<p>电话：<%: phone %> 手机：<%: mobil %> 地区：<%: caname %> 地址：<%: address %> 邮编：<%: postcode %></p>
<p>学历：<%: age %> 工作年限：<%: yeas %> 毕业时间：<%: gradyte %> 毕业学校：<%: re.RE_School %> 专业：<%: re.RE_Speciality %></p>
<p>意向职位：<%: re.RE_Intentjob %> 意向地区：<%: re.RE_Intentadd %> 期望月薪：<%: re.RE_Intentpay %></p>
<h2>工作经历</h2>
<p><%: re.RE_Experience %></p>
<h2>自我介绍</h2>
<p><%: re.RE_Resume %></p>
<form method="post" action="resumeinfo.aspx?RE_ID=<%: DRALEVIA.Core.XYRequest.GetQueryString("RE_ID") %>">
<p>处理状态 <input name="Type" value="0"> <input type="submit" value="修改状态"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
