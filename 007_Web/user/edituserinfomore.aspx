<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.edituserinfomore" %>
<!-- #include virtual="/inc/top.inc" -->
<script src="/js/forms.js"></script>
<h1><%: pageinfo.PageTitle %></h1>
<form method="post">
<p>公司名称 <input name="companyname" value="<%: userinfo.unitname %>"> 经营模式 <select name="modetype"><option value="">请选择</option><% foreach (System.Data.DataRow r in modelist.Rows) { %><option<%= r["Mode_Name"].ToString() == userinfo.mode ? " selected" : "" %>><%: r["Mode_Name"] %></option><% } %></select></p>
<p>注册资金 <input name="money" value="<%: eui.RegisteredCapital.ToString("0.####") %>"> 币种 <input name="moneytype" value="<%: eui.MoneyType %>"> 成立年份 <input name="companynian" value="<%: eui.RegYear > 0 ? eui.RegYear : DateTime.Now.Year %>"> 员工人数 <input name="employeetotal" value="<%: userinfo.employeetotal %>"></p>
<p>注册地区编号 <input name="areatypeid" value="<%: eui.RegAreaId %>"> 经营地址 <input name="address" value="<%: userinfo.manageaddress %>"></p>
<p>公司简介 <textarea name="lbjianjie" rows="6" cols="60"><%: HttpUtility.HtmlDecode(eui.Synopsis) %></textarea></p>
<p>主营产品 <% string[] pts = { pt, pt1, pt2, pt3, pt4, pt5, pt6, pt7, pt8, pt9, pt10, pt11, pt12, pt13, pt14, pt15, pt16, pt17, pt18, pt19, pt20, pt21, pt22, pt23 };
   for (int i = 0; i < pts.Length; i++) { %><input name="pt<%= i > 0 ? i.ToString() : "" %>" value="<%: pts[i] %>"> <% } %></p>
<p><input type="submit" value="保存"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
