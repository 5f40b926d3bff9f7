<%@ Page Language="C#" Inherits="DRALEVIA.Page.feedback" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>反馈留言</h1>
<form method="post" action="feedback.aspx">
<p>主题 <input name="title"> 类型 <select name="type"><option value="0">建议</option><option value="1">咨询</option><option value="2">投诉</option></select></p>
<p>内容 <textarea name="dralevia"></textarea></p>
<p>姓名 <input name="Name" value="<%: author %>"> 电子邮箱 <input name="email"> 电话 <input name="telephone"></p>
<% if (webInfo.IsEnabledValidateCode(DRALEVIA.Configuration.ValidateCodeItem.UserFeedback)) { %>
<p>验证码 <input name="vcode"> <script src="/Common/webservice.ashx?AC=xy001"></script>
<script>document.write(decodeURIComponent((document.cookie.match(/(?:^|; )VNum=([^;]*)/) || ["", ""])[1]));</script></p>
<% } %>
<p><input type="submit" value="提交"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
