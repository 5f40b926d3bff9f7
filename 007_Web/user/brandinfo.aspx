<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.brandinfo" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function businessinfo() {}</script>
<h1><%: type %></h1>
<p>类别 <%: ptname %> 发布时间 <%: time %></p>
<p><%: remark %></p>
<% if (At_ID != "") { %><p><img src="/<%: At_ID %>" width="200"></p><% } %>
<p>审核 <%: A_IsAudited == "True" ? "已通过" : A_IsAudited == "False" ? "未通过" : "审核中" %> <%: shenhe %> <%: tuijian %></p>
<p><a href="brandupdate.aspx?B_ID=<%: Request.QueryString["B_ID"] %>">修改</a> <a href="brandlist.aspx">品牌列表</a></p>
<!-- #include virtual="/inc/bottom.inc" -->
