<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.companys" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>查找公司</h1>
<form method="post">
<p>公司名称 <input name="key" value="<%: key %>"> 主营产品 <input name="product" value="<%: product %>"> 类别编号 <input name="companyid" value="<%: companyid %>"> 地区编号 <input name="areatypeid" value="<%: areatypeid %>"> <input type="submit" value="查找"></p>
</form>
<% foreach (System.Data.DataRow r in infolist.Rows) { %>
<p><a href="companysee.aspx?seeuid=<%: r["u_id"] %>"><%: r["UI_Name"] %></a> <%: GetUserTypeName(r["UT_ID"]) %> <%: GetAreaName(r["Area_Id"]) %></p>
<% } %>
<!-- #include virtual="/inc/pager.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
