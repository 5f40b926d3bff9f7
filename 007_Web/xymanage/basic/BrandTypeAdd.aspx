<%@ Page Language="C#" Inherits="DRALEVIA.Web.xymanage.basic.BrandTypeAdd" %>
<!DOCTYPE html>
<html><head><title>品牌类别</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1 id="title" runat="server">品牌类别</h1>
<p>上级类别：<a href="BrandTypeList.aspx">全部</a><asp:Label ID="lbPath" runat="server" /></p>
<p>类别名称 <asp:TextBox ID="txtName" runat="server" TextMode="MultiLine" /> <asp:Label ID="lbremark" runat="server" Text="添加多个类别时以逗号分隔" /></p>
<p><asp:Button ID="btnok" runat="server" Text="确定" OnClick="btnok_Click" /></p>
</form></body></html>
