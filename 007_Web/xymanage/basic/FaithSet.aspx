<%@ Page Language="C#" Inherits="xymanage_basic_FaithSet" %>
<!DOCTYPE html>
<html><head><title>诚信值与虚拟币设置</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1>诚信值与虚拟币设置</h1>
<table>
<tr><th></th><th>奖励诚信值</th><th>奖励虚拟币</th><th>违规扣诚信值</th><th>违规扣虚拟币</th><th>说明</th></tr>
<tr><td>G</td><td><asp:TextBox ID="gfaith" runat="server" /></td><td><asp:TextBox ID="gfaithuu" runat="server" /></td><td><asp:TextBox ID="gerrfaith" runat="server" /></td><td><asp:TextBox ID="gerrfaithuu" runat="server" /></td><td><asp:TextBox ID="gmark" runat="server" /></td></tr>
<tr><td>H</td><td><asp:TextBox ID="hfaith" runat="server" /></td><td><asp:TextBox ID="hfaithuu" runat="server" /></td><td><asp:TextBox ID="herrfaith" runat="server" /></td><td><asp:TextBox ID="herrfaithuu" runat="server" /></td><td><asp:TextBox ID="hmark" runat="server" /></td></tr>
<tr><td>会员</td><td><asp:TextBox ID="userfaith" runat="server" /></td><td><asp:TextBox ID="userfaithuu" runat="server" /></td><td><asp:TextBox ID="usererrfaith" runat="server" /></td><td><asp:TextBox ID="usererrfaithuu" runat="server" /></td><td><asp:TextBox ID="usermark" runat="server" /></td></tr>
<tr><td>商业信息</td><td><asp:TextBox ID="businessfaith" runat="server" /></td><td><asp:TextBox ID="businessfaithuu" runat="server" /></td><td><asp:TextBox ID="businesserrfaith" runat="server" /></td><td><asp:TextBox ID="businesserrfaithuu" runat="server" /></td><td><asp:TextBox ID="bussinessmark" runat="server" /></td></tr>
</table>
<p>基础分 <asp:TextBox ID="tbbase" runat="server" /> 热门 <asp:TextBox ID="tbhot" runat="server" /> 营业执照 <asp:TextBox ID="tblicence" runat="server" /> 证书 <asp:TextBox ID="tbcertificate" runat="server" /></p>
<p><asp:Button ID="btnok" runat="server" Text="保存" OnClick="btnok_Click" /></p>
</form></body></html>
