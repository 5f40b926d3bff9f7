<%@ Page Language="C#" Inherits="DRALEVIA.Page.user.certificatelist" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function basicinfo() {}</script>
<h1><%: pageinfo.PageTitle %></h1>
<p><a href="certificateadd.aspx">发布企业证书</a></p>
<form method="post">
<p>类别 <select name="txttype"><option value="">全部</option><option value="1">资质证书</option><option value="2">荣誉证书</option><option value="3">认证证书</option><option value="4">其他证书</option></select> <input type="submit" value="查看"></p>
<% foreach (System.Data.DataRow r in infolist.Rows) { %>
<p><input type="checkbox" name="sd_id" value="<%: r["CE_ID"] %>"> <a href="certificateinfo.aspx?ce_id=<%: r["CE_ID"] %>"><%: r["CE_Name"] %></a> <%: r["CE_Organ"] %>
 <%: Convert.ToBoolean(r["CE_Isopen"]) ? "公开" : "不公开" %> <%: r["A_IsAudited"] == DBNull.Value ? "等待审核" : Convert.ToBoolean(r["A_IsAudited"]) ? "已审核" : "未通过" %></p>
<% } %>
<!-- #include virtual="/inc/pager.inc" -->
<p><button name="isDelete" value="Delete">删除</button> <button name="isSetPause" value="open">公开</button> <button name="isSetPause" value="notopen">不公开</button></p>
</form>
<!-- #include virtual="/inc/bottom.inc" -->
