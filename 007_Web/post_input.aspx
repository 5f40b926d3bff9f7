<%@ Page Language="C#" Inherits="DRALEVIA.Page.post_input" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>发布<%: module.CName %>信息</h1>
<% string kind = module.PEName != "" ? module.PEName : module.EName;
   System.Collections.Generic.List<DRALEVIA.Configuration.ModuleItemInfo> items = module.Item;
   int v_items = 1; string v_typeid = "", v_title = "", v_content = "", v_days = "30", v_enddate = DateTime.Now.AddDays(30).ToShortDateString(),
   v_price = "", v_unit = "", v_least = "", v_count = "", v_upt = "0", v_city = "", v_brand = "", v_url = "", v_demand = "", v_support = ""; %>
<form method="post" action="post_result.aspx" enctype="multipart/form-data">
<input type="hidden" name="hidModuleName" value="<%: module.EName %>">
<!-- #include virtual="/inc/leadfields.inc" -->
<!-- #include virtual="/inc/showfields.inc" -->
<% if (kind == "offer" && ispayment) { %><p><label><input type="checkbox" name="rbIsPayMent" value="1">支持担保交易</label></p><% } %>
<% if (webInfo.IsEnabledValidateCode(DRALEVIA.Configuration.ValidateCodeItem.InfoPost)) { %><p>验证码 <input name="vcode"> <img src="/Common/webservice.ashx?AC=xy001" alt="验证码"></p><% } %>
<!-- #include virtual="/inc/upload.inc" -->
<p><input type="submit" value="发布"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
