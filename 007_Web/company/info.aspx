<%@ Page Language="C#" Inherits="DRALEVIA.Page.company.info" %>
<!-- #include virtual="/inc/top.inc" -->
<h1><%: userinfo["UI_Name"] %></h1>
<p>类别 <%: userinfo["UT_Type"] %> 经营模式 <%: userinfo["UI_Mode"] %> 主营 <%: userinfo["UI_MainProduct"] %></p>
<div class="content"><%= userinfo["UI_Synopsis"] %></div>
<% if (IsAllowLook) { %>
<p>联系人 <%: userinfo["UI_LinkMan"] %> 电话 <%: userinfo["UI_Telephone"] %> 手机 <%: userinfo["UI_Mobil"] %> 传真 <%: userinfo["UI_Fax"] %></p>
<p>地址 <%: userinfo["UI_Address"] %> 邮编 <%: userinfo["UI_Postcode"] %> Email <%: userinfo["U_Email"] %> 网址 <%: userinfo["UI_HomePage"] %></p>
<% } else { %>
<p>联系方式：您的会员等级不能查看，请<a href="/login.aspx">登录</a>或升级会员。</p>
<% } %>
<p><a href="<%: config.WebURL %>shop/introduction.<%: config.Suffix %>?u_name=<%: HttpUtility.UrlEncode(userinfo["U_Name"].ToString()) %>">进入商铺</a></p>
<!-- #include virtual="/inc/bottom.inc" -->
