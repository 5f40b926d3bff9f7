<%@ Page Language="C#" Inherits="DRALEVIA.Page.register" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>会员注册</h1>
<form method="post" action="register.aspx">
<p>会员类型 <label><input type="radio" name="usertype" value="enterprise" checked>企业会员</label>
 <label><input type="radio" name="usertype" value="individual">个人会员</label></p>
<p>用户名 <input name="loginname"> 密码 <input type="password" name="password"> 确认密码 <input type="password" name="repassword"></p>
<p>密码问题 <input name="question"> 答案 <input name="answer"> 电子邮箱 <input name="email"></p>
<fieldset><legend>企业会员</legend>
<p>公司名称 <input name="enterprisename"> 公司性质 <input name="character"> 公司类别 <input name="typeid"> 行业 <input name="tradeid"></p>
<p>经营模式 <select name="bussinessmode"><% foreach (System.Data.DataRow r in modelist.Rows) { %><option><%: r["Mode_Name"] %></option><% } %></select>
 供求 <select name="way"><option value="supply">供应</option><option value="buy">求购</option><option value="both">供求</option></select></p>
<p>注册资金 <input name="regcapital"> 币种 <input name="moneytype"> 成立年份 <input name="foundyear"> 注册地区 <input name="regareaid"> 员工人数 <input name="employeenumber"></p>
<p>经营地址 <input name="operateaddress"> 供应产品 <input name="supplyproduct"> 采购产品 <input name="buyproduct"></p>
<p>公司简介 <textarea name="synopsis"></textarea></p>
<p>联系人 <input name="linkman"> <label><input type="radio" name="sex" value="1" checked>先生</label><label><input type="radio" name="sex" value="0">女士</label>
 部门 <input name="section"> 职位 <input name="post"></p>
<p>电话 <input name="telephone"> 传真 <input name="fax"> 手机 <input name="mobile"> 地区 <input name="areaid"> 邮编 <input name="zipcode"></p>
<p>地址 <input name="address"> 主页 <input name="homepage"><% if (isenabledim) { %> <%: imtoolname %> <input name="im"><% } %></p>
</fieldset>
<fieldset><legend>个人会员</legend>
<p>真实姓名 <input name="i_realname"> <label><input type="radio" name="i_sex" value="1" checked>男</label><label><input type="radio" name="i_sex" value="0">女</label>
 身份证 <input name="i_idcard"></p>
<p>电话 <input name="i_telephone"> 手机 <input name="i_mobile"> 地区 <input name="i_areaid"> 邮编 <input name="i_zipcode"> 地址 <input name="i_address"></p>
</fieldset>
<p>验证码 <input name="vcode"> <script src="/Common/webservice.ashx?AC=xy001"></script>
<script>document.write(decodeURIComponent((document.cookie.match(/(?:^|; )VNum=([^;]*)/) || ["", ""])[1]));</script></p>
<p><input type="submit" value="注册"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
