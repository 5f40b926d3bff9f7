<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.invoice" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function financeinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<p><a href="cashacount.aspx">现金帐户</a> <a href="inputmoney.aspx">充值明细</a> <a href="consumptioninfo.aspx">现金消费</a> <a href="fictitiouacount.aspx">虚拟帐户</a> <a href="fictitiouconsumptioninfo.aspx">虚拟币消费</a> <a href="paymathod.aspx">充值方式</a> <a href="remit.aspx">汇款确认</a> <a href="accountrecharge.aspx">在线充值</a> <a href="invoice.aspx">申请发票</a> <a href="invoicelist.aspx">发票</a></p>
<form method="post" action="invoice.aspx">
<p>发票抬头 <input type="text" name="I_Title"> 金额 <input type="text" name="I_Money"> 项目 <input type="text" name="I_Product"></p>
<p>说明 <textarea name="I_Content"></textarea></p>
<p>收件人 <input type="text" name="I_Name" value="<%: linkman %>"> 地址 <input type="text" name="I_Address" value="<%: area %>"> 邮编 <input type="text" name="I_PostCode" value="<%: post %>"></p>
<p><input type="submit" value="申请"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
