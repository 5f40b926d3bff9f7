<%@ Page Language="C#" Inherits="xymanage_Demand_MachiningTypeList" %>
<%@ Register TagPrefix="xy" TagName="page" Src="~/xymanage/UserControl/page.ascx" %>
<!DOCTYPE html>
<html><head><title>加工类别</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1 id="caption" runat="server">加工类别列表</h1>
<p><a href="MachiningTypeInfo.aspx?Type=0&amp;MT_ID=<%= parentId %>">添加类别</a></p>
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="MT_ID">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="MT_ID" HeaderText="编号" />
<asp:HyperLinkField DataTextField="MT_Name" DataNavigateUrlFields="MT_ID" DataNavigateUrlFormatString="MachiningTypeList.aspx?MT_ParentID={0}" HeaderText="类别名称（下级类别）" />
<asp:BoundField DataField="ModuleName" HeaderText="所属模块" />
<asp:HyperLinkField Text="添加子类别" DataNavigateUrlFields="MT_ID" DataNavigateUrlFormatString="MachiningTypeInfo.aspx?Type=0&MT_ID={0}" />
<asp:HyperLinkField Text="编辑" DataNavigateUrlFields="MT_ID" DataNavigateUrlFormatString="MachiningTypeInfo.aspx?Type=1&MT_ID={0}" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" />
<p><input type="checkbox" id="chkAll" runat="server" onclick="checkall(this)" />全选
<asp:Button ID="lnkDel" runat="server" Text="删除" OnClientClick="return del();" OnClick="lnkDel_Click" /></p>
<xy:page ID="page1" runat="server" />
</form></body></html>
