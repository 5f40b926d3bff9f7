<%@ Page Language="C#" Inherits="DRALEVIA.Page.shop.contact" %>
<!-- #include virtual="/inc/top.inc" -->
<!-- #include virtual="/inc/shop.inc" -->
<script src="/js/leads.js"></script>
<h2>联系我们</h2>
<p><a href="<%: config.WebURL %>company/info.<%: config.Suffix %>?ui=<%: shopuserinfo.userid %>">联系方式</a> 商铺浏览次数：<span id="clicknum"></span></p>
<% System.Data.DataTable quick = msglist; %>
<!-- #include virtual="/inc/inquiry.inc" -->
<!-- #include virtual="/inc/shopbottom.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
