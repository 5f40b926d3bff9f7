<%@ Page Language="C#" Inherits="xymanage_Define_BBS" %>
<!DOCTYPE html>
<html><head id="Head1" runat="server"><title>论坛整合</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1>论坛整合</h1>
<p>整合论坛 <asp:RadioButton ID="rbstate" runat="server" GroupName="state" Text="是" /> <asp:RadioButton ID="rbnotstate" runat="server" GroupName="state" Text="否" Checked="true" /></p>
<p>论坛编号 <asp:TextBox ID="tbid" runat="server" /></p>
<p>Cookie 域 <asp:TextBox ID="tbdomain" runat="server" /></p>
<p>论坛数据库连接 <asp:TextBox ID="tbconnectionstring" runat="server" Columns="60" /></p>
<p>密码密钥 <asp:TextBox ID="tbpasswordkey" runat="server" /></p>
<p>论坛地址 <asp:TextBox ID="tburl" runat="server" Columns="60" /></p>
<p><asp:Button ID="btnok" runat="server" Text="保存" OnClick="btnok_Click" /></p>
</form></body></html>
