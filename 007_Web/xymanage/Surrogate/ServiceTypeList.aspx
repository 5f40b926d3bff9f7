<%@ Page Language="C#" Inherits="xymanage_Surrogate_ServiceTypeList" %>
<%@ Register TagPrefix="xy" TagName="page" Src="~/xymanage/UserControl/page.ascx" %>
<!DOCTYPE html>
<html><head><title>服务类别</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1 id="caption" runat="server">服务类别列表</h1>
<p><a href="ServiceTypeInfo.aspx?Type=0&amp;ST_ID=<%= parentId %>">添加类别</a></p>
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="ST_ID">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="ST_ID" HeaderText="编号" />
<asp:HyperLinkField DataTextField="ST_Name" DataNavigateUrlFields="ST_ID" DataNavigateUrlFormatString="ServiceTypeList.aspx?ST_ParentID={0}" HeaderText="类别名称（下级类别）" />
<asp:BoundField DataField="ModuleName" HeaderText="所属模块" />
<asp:HyperLinkField Text="添加子类别" DataNavigateUrlFields="ST_ID" DataNavigateUrlFormatString="ServiceTypeInfo.aspx?Type=0&ST_ID={0}" />
<asp:HyperLinkField Text="编辑" DataNavigateUrlFields="ST_ID" DataNavigateUrlFormatString="ServiceTypeInfo.aspx?Type=1&ST_ID={0}" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" />
<p><input type="checkbox" id="chkAll" runat="server" onclick="checkall(this)" />全选
<asp:Button ID="lnkDel" runat="server" Text="删除" OnClientClick="return del();" OnClick="lnkDel_Click" /></p>
<xy:page ID="page1" runat="server" />
</form></body></html>
