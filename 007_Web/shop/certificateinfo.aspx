<%@ Page Language="C#" Inherits="DRALEVIA.Page.shop.certificateinfo" %>
<!-- #include virtual="/inc/top.inc" -->
<!-- #include virtual="/inc/shop.inc" -->
<h2>证书</h2>
<p><img src="<%: imgurl %>"></p>
<!-- #include virtual="/inc/shopbottom.inc" -->
<!-- #include virtual="/inc/bottom.inc" -->
