<%@ Page Language="C#" Inherits="xymanage_HtmlPageManage_HTMLSetEdit" %>
<!DOCTYPE html>
<html><head><title>伪静态地址规则</title>
<!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<table>
<tr><td>名称</td><td><asp:TextBox ID="tbname" runat="server" /></td></tr>
<tr><td>路径</td><td><asp:TextBox ID="tbpath" runat="server" /></td></tr>
<tr><td>地址（正则）</td><td><asp:TextBox ID="tbpattern" runat="server" Columns="60" /></td></tr>
<tr><td>页面</td><td><asp:TextBox ID="tbpage" runat="server" /></td></tr>
<tr><td>参数</td><td><asp:TextBox ID="tbquerystring" runat="server" Columns="60" /></td></tr>
</table>
<asp:Button ID="btnok" runat="server" Text="修改" OnClick="btnok_Click" />
</form></body></html>
