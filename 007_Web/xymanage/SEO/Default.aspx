<%@ Page Language="C#" EnableEventValidation="false" Inherits="xymanage_SEO_Default" %>
<!DOCTYPE html>
<html><head><title>首页SEO设置</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1>网站与模块首页SEO</h1>
<p>页面 <asp:DropDownList ID="ddl" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_SelectedIndexChanged" /></p>
<p>标题 <asp:TextBox ID="tbtitle" runat="server" Columns="60" /></p>
<p>描述 <asp:TextBox ID="tbdsp" runat="server" TextMode="MultiLine" /></p>
<p>关键字 <asp:TextBox ID="tbkw" runat="server" Columns="60" /></p>
<p>搜索引擎收录 <asp:RadioButton ID="rbisuse" runat="server" GroupName="robots" Text="允许" /> <asp:RadioButton ID="rbuse" runat="server" GroupName="robots" Text="不允许" /></p>
<input type="hidden" id="NavValue" runat="server" />
<p><asp:Button ID="btnset" runat="server" Text="保存" OnClick="btnset_Click" /></p>
</form></body></html>
