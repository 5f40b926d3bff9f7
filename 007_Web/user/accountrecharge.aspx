<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.accountrecharge" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function financeinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<p><a href="cashacount.aspx">现金帐户</a> <a href="inputmoney.aspx">充值明细</a> <a href="consumptioninfo.aspx">现金消费</a> <a href="fictitiouacount.aspx">虚拟帐户</a> <a href="fictitiouconsumptioninfo.aspx">虚拟币消费</a> <a href="paymathod.aspx">充值方式</a> <a href="remit.aspx">汇款确认</a> <a href="accountrecharge.aspx">在线充值</a> <a href="invoice.aspx">申请发票</a> <a href="invoicelist.aspx">发票</a></p>
<form method="post" action="accountrecharge.aspx">
<p>充值金额 <input type="text" name="txtAmount"> 元</p>
<p><% if (isalipay) { %><label><input type="radio" name="paymentTools" value="alipay">支付宝</label> <% } %>
<% if (ischinabank) { %><label><input type="radio" name="paymentTools" value="chinabank">网银在线</label> <% } %>
<% if (is99bill) { %><label><input type="radio" name="paymentTools" value="99bill">快钱</label><% } %></p>
<p><input type="submit" value="充值"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
