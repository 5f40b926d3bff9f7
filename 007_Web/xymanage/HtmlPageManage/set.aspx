<%@ Page Language="C#" Inherits="xymanage_HtmlPageManage_set" EnableEventValidation="false" %>
<!DOCTYPE html>
<html><head><title>静态页自动生成设置</title>
<!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<table>
<tr><td>网站首页</td><td><asp:RadioButton ID="rbindexyes" runat="server" GroupName="index" Text="是" /><asp:RadioButton ID="rbindexno" runat="server" GroupName="index" Text="否" /></td><td>间隔 <asp:TextBox ID="tbindex" runat="server" /> 分钟</td></tr>
<tr><td>供应信息</td><td><asp:RadioButton ID="rbsupplyyes" runat="server" GroupName="supply" Text="是" /><asp:RadioButton ID="rbsupplyno" runat="server" GroupName="supply" Text="否" /></td><td>间隔 <asp:TextBox ID="tbsupply" runat="server" /> 分钟</td></tr>
<tr><td>求购信息</td><td><asp:RadioButton ID="rbdemandyes" runat="server" GroupName="demand" Text="是" /><asp:RadioButton ID="rbdemandno" runat="server" GroupName="demand" Text="否" /></td><td>间隔 <asp:TextBox ID="tbdemand" runat="server" /> 分钟</td></tr>
<tr><td>招商信息</td><td><asp:RadioButton ID="rbbusinessyes" runat="server" GroupName="business" Text="是" /><asp:RadioButton ID="rbbusinessno" runat="server" GroupName="business" Text="否" /></td><td>间隔 <asp:TextBox ID="tbbusiness" runat="server" /> 分钟</td></tr>
<tr><td>招聘信息</td><td><asp:RadioButton ID="rbengageyes" runat="server" GroupName="engage" Text="是" /><asp:RadioButton ID="rbengageno" runat="server" GroupName="engage" Text="否" /></td><td>间隔 <asp:TextBox ID="tbengage" runat="server" /> 分钟</td></tr>
<tr><td>企业</td><td><asp:RadioButton ID="rbcorporationyes" runat="server" GroupName="corporation" Text="是" /><asp:RadioButton ID="rbcorporationno" runat="server" GroupName="corporation" Text="否" /></td><td>间隔 <asp:TextBox ID="tbcorporation" runat="server" /> 分钟</td></tr>
<tr><td>地区</td><td><asp:RadioButton ID="rbaddressyes" runat="server" GroupName="address" Text="是" /><asp:RadioButton ID="rbaddressno" runat="server" GroupName="address" Text="否" /></td><td>间隔 <asp:TextBox ID="tbaddress" runat="server" /> 分钟</td></tr>
</table>
<asp:Button ID="btnok" runat="server" Text="保存" OnClick="btnok_Click" />
</form></body></html>
