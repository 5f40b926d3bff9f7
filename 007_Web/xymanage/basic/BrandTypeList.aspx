<%@ Page Language="C#" AutoEventWireup="false" Inherits="DRALEVIA.Web.xymanage.basic.BrandTypeList" %>
<%@ Register TagPrefix="xy" TagName="page" Src="~/xymanage/UserControl/page.ascx" %>
<!DOCTYPE html>
<html><head><title>品牌类别</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1>品牌类别</h1>
<p><a href="BrandTypeList.aspx">全部</a><asp:Label ID="lbPath" runat="server" /></p>
<p><a href="BrandTypeAdd.aspx?ParentID=<%= strParentID %>">添加类别</a></p>
<asp:GridView ID="gvList" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" OnRowCommand="gvList_RowCommand1">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="ID" HeaderText="编号" />
<asp:HyperLinkField DataTextField="Name" DataNavigateUrlFields="ID" DataNavigateUrlFormatString="BrandTypeList.aspx?ParentID={0}" HeaderText="类别名称（下级类别）" />
<asp:HyperLinkField Text="编辑" DataNavigateUrlFields="ParentID,ID" DataNavigateUrlFormatString="BrandTypeAdd.aspx?ParentID={0}&ID={1}" />
<asp:ButtonField Text="删除" CommandName="del" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" />
<p><input type="checkbox" id="chkAll" runat="server" onclick="checkall(this)" />全选
<asp:Button ID="lnkDel" runat="server" Text="删除" OnClientClick="return del();" OnClick="lnkDel_Click" /></p>
<xy:page ID="Page1" runat="server" />
</form></body></html>
