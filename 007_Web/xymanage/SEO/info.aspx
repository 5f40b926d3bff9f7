<%@ Page Language="C#" Inherits="xymanage_SEO_info" %>
<!DOCTYPE html>
<html><head><title>列表页与详细页SEO设置</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1>列表页与详细页SEO</h1>
<p>模块 <asp:DropDownList ID="ddlmoudellist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlmoudellist_SelectedIndexChanged" /></p>
<p>文字中的 {keyword} 换为信息或类别的名称；勾选“附加类别”时再附上所属类别的名称。</p>
<h2>列表页</h2>
<p>标题 <asp:TextBox ID="tblisttitle" runat="server" Columns="60" /> <asp:CheckBox ID="cblisttitle" runat="server" Text="附加类别" /></p>
<p>描述 <asp:TextBox ID="tblistdsp" runat="server" Columns="60" /> <asp:CheckBox ID="cblistdsp" runat="server" Text="附加类别" /></p>
<p>关键字 <asp:TextBox ID="tblistkw" runat="server" Columns="60" /> <asp:CheckBox ID="cblistkw" runat="server" Text="附加类别" /></p>
<h2>详细页</h2>
<p>标题 <asp:TextBox ID="tbinfotitle" runat="server" Columns="60" /> <asp:CheckBox ID="cbinfotitle" runat="server" Text="附加类别" /></p>
<p>描述 <asp:TextBox ID="tbinfodsp" runat="server" Columns="60" /> <asp:CheckBox ID="cbinfodsp" runat="server" Text="附加类别" /></p>
<p>关键字 <asp:TextBox ID="tbinfokw" runat="server" Columns="60" /> <asp:CheckBox ID="cbinfokw" runat="server" Text="附加类别" /></p>
<p><asp:Button ID="btnset" runat="server" Text="保存" OnClick="btnset_Click" /></p>
</form></body></html>
