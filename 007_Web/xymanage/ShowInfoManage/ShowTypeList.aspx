<%@ Page Language="C#" AutoEventWireup="false" Inherits="xymanage_ShowInfoManage_ShowTypeList" %>
<%@ Register TagPrefix="xy" TagName="page" Src="~/xymanage/UserControl/page.ascx" %>
<!DOCTYPE html>
<html><head><title>展会类别</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1 id="caption" runat="server">展会类别列表</h1>
<p><asp:Button ID="lnkAdd" runat="server" Text="添加类别" OnClick="lnkAdd_Click" /></p>
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="SHT_ID">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="SHT_ID" HeaderText="编号" />
<asp:HyperLinkField DataTextField="SHT_Name" DataNavigateUrlFields="SHT_ID" DataNavigateUrlFormatString="ShowTypeList.aspx?SHT_ParentID={0}" HeaderText="类别名称（下级类别）" />
<asp:BoundField DataField="ModuleName" HeaderText="所属模块" />
<asp:HyperLinkField Text="添加子类别" DataNavigateUrlFields="SHT_ID" DataNavigateUrlFormatString="ShowTypeInfo.aspx?Type=0&SHT_ID={0}" />
<asp:HyperLinkField Text="编辑" DataNavigateUrlFields="SHT_ID" DataNavigateUrlFormatString="ShowTypeInfo.aspx?Type=1&SHT_ID={0}" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" />
<p><input type="checkbox" id="chkAll" runat="server" onclick="checkall(this)" />全选
<asp:Button ID="lnkDel" runat="server" Text="删除" OnClick="lnkDel_Click" /></p>
<xy:page ID="page1" runat="server" />
</form></body></html>
