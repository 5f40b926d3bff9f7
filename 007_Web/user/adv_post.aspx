<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.adv_post" %>
<!-- #include virtual="/inc/top.inc" -->
<script src="/js/forms.js"></script>
<script>function pageInit() {}</script>
<h1>修改<%: module.CName %>信息</h1>
<% string kind = module.PEName != "" ? module.PEName : module.EName;
   System.Collections.Generic.List<DRALEVIA.Configuration.ModuleItemInfo> items = module.Item;
   int v_items = flag; string v_typeid = typeid, v_title = title, v_content = content, v_days = "", v_enddate = edate,
   v_price = price, v_unit = unit, v_least = smallnum, v_count = sumnum, v_upt = companyprotype, v_city = area, v_brand = beginname,
   v_url = txtUR, v_demand = txtdemand, v_support = txtsupport; %>
<form method="post" action="adv_post.aspx?ename=<%: module.EName %>&amp;info_ID=<%: Request.QueryString["info_ID"] %>" enctype="multipart/form-data">
<!-- #include virtual="/inc/leadfields.inc" -->
<%= filedinnerhtml %>
<!-- #include virtual="/inc/upload.inc" -->
<p><input type="submit" value="保存"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
