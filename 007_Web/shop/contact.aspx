<%@ Page Language="C#" Inherits="DRALEVIA.Page.shop.contact" %>
<!-- #include virtual="/inc/top.inc" -->
<!-- #include virtual="/inc/shop.inc" -->
<script>function GetClickNum() {}</script>
<h2>联系我们</h2>
<p><a href="<%: config.WebURL %>company/info.<%: config.Suffix %>?ui=<%: shopuserinfo.userid %>">联系方式</a></p>
<p class="message"><%: titleinfo %></p>
<% if (msglist != null) { foreach (System.Data.DataRow r in msglist.Rows) { %><p><%: r["SM_Title"] %></p><% } } %>
<!-- #include virtual="/inc/shopbottom.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
