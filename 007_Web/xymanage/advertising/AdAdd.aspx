<%@ Page Language="C#" Inherits="xymanage_advertising_AdAdd" %>
<!DOCTYPE html>
<html><head><title>添加广告条</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1>添加广告条</h1>
<p>广告位类别 <asp:DropDownList ID="ddlplace" runat="server" /></p>
<p>名称 <asp:TextBox ID="tbname" runat="server" /></p>
<p>类型 <asp:DropDownList ID="ddltype" runat="server"><asp:ListItem Value="1">文字</asp:ListItem><asp:ListItem Value="2">图片</asp:ListItem><asp:ListItem Value="3">Flash</asp:ListItem></asp:DropDownList>
 <asp:CheckBox ID="cbisuse" runat="server" Text="启用" Checked="true" /></p>
<p>链接地址 <asp:TextBox ID="tblinkurl" runat="server" Columns="60" /></p>
<p>文字 <asp:TextBox ID="tbnotetext" runat="server" Columns="60" /></p>
<p>图片（Flash）地址 <asp:TextBox ID="tbpicurl" runat="server" Columns="60" /></p>
<p>提示 <asp:TextBox ID="tbalt" runat="server" /></p>
<p><asp:Button ID="btadd" runat="server" Text="保存" OnClick="btadd_Click" /> <a href="AdList.aspx">返回</a></p>
</form></body></html>
