<%@ Page Language="C#" Inherits="xymanage_LabelManage_AddressSet" %>
<!DOCTYPE html>
<html><head><title>网址列表标签</title><!-- #include virtual="/inc/labeldialog.inc" --><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1>网址列表标签</h1>
<p>调用数量 <asp:TextBox ID="tbnum" runat="server" Text="10" /> 企业名称字数 <asp:TextBox ID="tbtitlenum" runat="server" Text="20" />
 点击次数 <asp:TextBox ID="tbclicknum" runat="server" /></p>
<p>排序字段 <asp:DropDownList ID="ddlorderColumuName" runat="server" />
 <asp:DropDownList ID="ddlorder" runat="server"><asp:ListItem Value="desc">降序</asp:ListItem><asp:ListItem Value="asc">升序</asp:ListItem></asp:DropDownList></p>
<p>标签样式 <asp:DropDownList ID="ddlLabelStyle" runat="server"><asp:ListItem Value="list">企业名称</asp:ListItem><asp:ListItem Value="date">企业名称和注册日期</asp:ListItem><asp:ListItem Value="image">标志和企业名称</asp:ListItem></asp:DropDownList></p>
<asp:Button ID="Button1" runat="server" Text="确定" OnClick="Button1_Click" />
</form></body></html>
