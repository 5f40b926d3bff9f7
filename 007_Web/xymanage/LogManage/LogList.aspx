<%@ Page Language="C#" AutoEventWireup="false" Inherits="xymanage_LogManage_LogList" %>
<%@ Register TagPrefix="xy" TagName="page" Src="~/xymanage/UserControl/page.ascx" %>
<!DOCTYPE html>
<html><head><title>操作日志</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1>操作日志</h1>
<p>标题 <asp:TextBox ID="txtname" runat="server" /> 管理员 <asp:TextBox ID="TextBox1" runat="server" /> 功能 <asp:TextBox ID="TextBox2" runat="server" />
<asp:Button ID="Button4" runat="server" Text="查找" OnClick="Button4_Click" /></p>
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="L_ID">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="L_Title" HeaderText="标题" />
<asp:BoundField DataField="L_Content" HeaderText="内容" />
<asp:BoundField DataField="L_MF" HeaderText="功能" />
<asp:BoundField DataField="UM_Name" HeaderText="管理员" />
<asp:BoundField DataField="L_addtime" HeaderText="时间" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" />
<p><input type="checkbox" id="chkAll" runat="server" onclick="checkall(this)" />全选
<asp:Button ID="Button1" runat="server" Text="删除" OnClick="Button1_Click" />
<asp:Button ID="btnDelAll" runat="server" Text="全部删除" OnClientClick="return del();" OnClick="btnDelAll_Click" /></p>
<xy:page ID="Page1" runat="server" />
</form></body></html>
