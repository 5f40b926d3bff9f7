<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.edituserinfo" %>
<!-- #include virtual="/inc/top.inc" -->
<script src="/js/forms.js"></script>
<h1><%: pageinfo.PageTitle %></h1>
<form method="post">
<p>公司名称 <input name="companyname" value="<%: userinfo.unitname %>"> 公司类别编号 <input name="companyid" value="<%: eui.UserTypeId %>"> 性质 <input name="utype" value="<%: userinfo.character %>"></p>
<p>联系人 <input name="linkman" value="<%: userinfo.linkman %>">
 <label><input type="radio" name="sext" value="1"<%= userinfo.sexbool ? " checked" : "" %>>先生</label>
 <label><input type="radio" name="sext" value="0"<%= userinfo.sexbool ? "" : " checked" %>>女士</label>
 部门 <input name="section" value="<%: userinfo.department %>"> 职位 <input name="post" value="<%: userinfo.post %>"></p>
<p>电话 <input name="telephone" value="<%: userinfo.telephone %>"> 传真 <input name="fax" value="<%: userinfo.fax %>"> 手机 <input name="lbMobile" value="<%: userinfo.mobile %>"> Email <input name="email" value="<%: userinfo.email %>"></p>
<p>地区编号 <input name="areatypeid" value="<%: userinfo.areaid %>"> 地址 <input name="txtarea" value="<%: userinfo.address %>"> 邮编 <input name="txtpostcard" value="<%: userinfo.zipcode %>"></p>
<p>网址 <input name="homepage" value="<%: userinfo.homepage %>"><% if (isenabledim) { %> <%: imtoolname %> <input name="txtIM" value="<%: eui.IM %>"><% } %></p>
<p><label><input type="radio" name="supplyorbuy" value="1"<%= userinfo.supplyorbuy != "2" && userinfo.supplyorbuy != "3" ? " checked" : "" %>>供应</label> <label><input type="radio" name="supplyorbuy" value="2"<%= userinfo.supplyorbuy == "2" ? " checked" : "" %>>采购</label> <label><input type="radio" name="supplyorbuy" value="3"<%= userinfo.supplyorbuy == "3" ? " checked" : "" %>>供求</label>
 主营产品 <input name="supplyproduct" value="<%: userinfo.supplypro %>"> 采购产品 <input name="buyproduct" value="<%: eui.BuyPro %>"> 行业编号 <input name="tradeid" value="<%: DRALEVIA.Core.Utils.RemoveComma(eui.TradeIds) %>"></p>
<p><input type="submit" value="保存"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
