<%@ Page Language="C#" Inherits="xymanage_HtmlPageManage_HTMLSet" %>
<!DOCTYPE html>
<html><head><title>伪静态地址规则</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1>伪静态地址规则</h1>
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" EnableViewState="false">
<Columns>
<asp:BoundField DataField="Name" HeaderText="名称" />
<asp:BoundField DataField="Path" HeaderText="路径" />
<asp:BoundField DataField="Pattern" HeaderText="地址（正则）" />
<asp:BoundField DataField="Page" HeaderText="页面" />
<asp:BoundField DataField="QueryString" HeaderText="参数" />
<asp:HyperLinkField Text="修改" DataNavigateUrlFields="Name" DataNavigateUrlFormatString="HTMLSetEdit.aspx?name={0}" />
</Columns>
</asp:GridView>
</form></body></html>
