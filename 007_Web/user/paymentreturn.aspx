<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.paymentreturn" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function financeinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<p class="result"><%= result %></p>
<p><a href="cashacount.aspx">现金帐户</a> <a href="inputmoney.aspx">充值明细</a></p>
<!-- #include virtual="/inc/bottom.inc" -->
