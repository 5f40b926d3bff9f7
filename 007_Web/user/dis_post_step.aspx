<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.dis_post_step" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function buiness() {}</script>
<h1>发布<%: infoname %>信息</h1>
<% string kind = module.PEName != "" ? module.PEName : module.EName;
   System.Collections.Generic.List<DRALEVIA.Configuration.ModuleItemInfo> items = module.Item;
   int v_items = 1; string v_typeid = "", v_title = "", v_content = "", v_days = "30", v_enddate = DateTime.Now.AddDays(30).ToShortDateString(),
   v_price = "", v_unit = "", v_least = "", v_count = "", v_upt = "0", v_city = "", v_brand = "", v_url = "", v_demand = "", v_support = ""; %>
<form method="post" action="dis_post_step.aspx?ename=<%: module.EName %>" enctype="multipart/form-data">
<!-- #include virtual="/inc/leadfields.inc" -->
<!-- #include virtual="/inc/showfields.inc" -->
<%= fieldinnerhtml %>
<!-- #include virtual="/inc/upload.inc" -->
<p><input type="submit" value="发布"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
