<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.paymathod" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function financeinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<p><a href="cashacount.aspx">现金帐户</a> <a href="inputmoney.aspx">充值明细</a> <a href="consumptioninfo.aspx">现金消费</a> <a href="fictitiouacount.aspx">虚拟帐户</a> <a href="fictitiouconsumptioninfo.aspx">虚拟币消费</a> <a href="paymathod.aspx">充值方式</a> <a href="remit.aspx">汇款确认</a> <a href="accountrecharge.aspx">在线充值</a> <a href="invoice.aspx">申请发票</a> <a href="invoicelist.aspx">发票</a></p>
<table>
<% foreach (System.Data.DataRow r in infolist.Rows) { %>
<tr class="row"><td><%: r["PM_Name"] %></td><td><%: r["PM_Remark"] %></td></tr>
<% } %>
</table>
<!-- #include virtual="/inc/pager.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
