<%@ Page Language="C#" Inherits="DRALEVIA.Page.search.orderadd" %>
<!-- #include virtual="/inc/top.inc" -->
<h1>在线订购：<%: offerinfo.Title %></h1>
<p>价格：<%: offerinfo.Price %> / <%: offerinfo.Unit %> 起订量：<%: offerinfo.LeastNum %></p>
<% foreach (System.Data.DataRow r in dtimg.Rows) { %><img src="<%: r["S_URL"] %><%: r["At_Path"] %>" width="100"> <% } %>
<table class="fields"><%= strfiled %></table>
<% if (eui != null) { %><p>供应商：<%: eui.Name %> 地区：<%: eui.Area_Name %></p><% } %>
<form method="post">
<p><%: titleinfo %></p>
<p>数量 <input name="num"> 联系人 <input name="linkman" value="<%: LinkMan %>"> 电话 <input name="linktel" value="<%: LinkTel %>"> 地址 <input name="linkaddress" value="<%: LinkAddress %>"></p>
<p><input type="submit" value="提交订单"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
