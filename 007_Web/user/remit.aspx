<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.remit" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function financeinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<p><a href="cashacount.aspx">现金帐户</a> <a href="inputmoney.aspx">充值明细</a> <a href="consumptioninfo.aspx">现金消费</a> <a href="fictitiouacount.aspx">虚拟帐户</a> <a href="fictitiouconsumptioninfo.aspx">虚拟币消费</a> <a href="paymathod.aspx">充值方式</a> <a href="remit.aspx">汇款确认</a> <a href="accountrecharge.aspx">在线充值</a> <a href="invoice.aspx">申请发票</a> <a href="invoicelist.aspx">发票</a></p>
<form method="post" action="remit.aspx">
<p>汇款人 <input type="text" name="R_Name" value="<%: linkman %>"> 电话 <input type="text" name="haoma" value="<%: LinkCard %>"> 邮箱 <input type="text" name="R_Email" value="<%: mail %>"></p>
<p>汇款时间 <input type="text" name="R_Time"> 金额 <input type="text" name="R_Money"></p>
<p>收款人 <input type="text" name="R_CName"> 收款帐号 <input type="text" name="R_CAccount"> 汇款帐号 <input type="text" name="R_Account"> 银行 <input type="text" name="R_Bank"></p>
<p><input type="submit" value="提交"></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
