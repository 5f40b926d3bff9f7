<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.edituserinfomore" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function InitUserMoreInfo(mode, employeetotal) {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<form method="post">
<p>公司名称 <input name="companyname" value="<%: userinfo.unitname %>"> 经营模式 <select name="modetype"><% foreach (System.Data.DataRow r in modelist.Rows) { %><option<%= r["Mode_Name"].ToString() == userinfo.mode ? " selected" : "" %>><%: r["Mode_Name"] %></option><% } %></select></p>
<p>注册资金 <input name="money"> 币种 <input name="moneytype"> 成立年份 <input name="companynian" value="<%: DateTime.Now.Year %>"> 员工人数 <input name="employeetotal" value="<%: userinfo.employeetotal %>"></p>
<p>注册地区编号 <input name="areatypeid"> 经营地址 <input name="address" value="<%: userinfo.manageaddress %>"></p>
<p>公司简介 <textarea name="lbjianjie" rows="6" cols="60"></textarea></p>
<p>主营产品 <input name="pt" value="<%: pt %>"> <input name="pt1" value="<%: pt1 %>"> <input name="pt2" value="<%: pt2 %>"> <input name="pt3" value="<%: pt3 %>"></p>
<p><input type="submit" value="保存"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
