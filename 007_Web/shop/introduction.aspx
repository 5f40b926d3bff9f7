<%@ Page Language="C#" Inherits="DRALEVIA.Page.shop.introduction" %>
<!-- #include virtual="/inc/top.inc" -->
<!-- #include virtual="/inc/shop.inc" -->
<h2>公司介绍</h2>
<div class="content"><%= shopuserinfo.synopsis %></div>
<p><a href="<%: config.WebURL %>company/info.<%: config.Suffix %>?ui=<%: shopuserinfo.userid %>">公司档案</a></p>
<!-- #include virtual="/inc/shopbottom.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
