<%@ Page Language="C#" Inherits="xymanage_ShowInfoManage_ShowInfoList" %>
<%@ Register TagPrefix="xy" TagName="page" Src="~/xymanage/UserControl/page.ascx" %>
<!DOCTYPE html>
<html><head><title>展会信息审核</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1>展会信息</h1>
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="SHI_ID" HeaderText="编号" />
<asp:BoundField DataField="SHI_Title" HeaderText="展会名称" />
<asp:BoundField DataField="UI_Name" HeaderText="发布者" />
<asp:TemplateField HeaderText="审核状态"><ItemTemplate><%# GetState(Eval("A_IsAudited")) %></ItemTemplate></asp:TemplateField>
<asp:HyperLinkField Text="审核" DataNavigateUrlFields="SHI_ID" DataNavigateUrlFormatString="ShowInfoShow.aspx?SHI_ID={0}" />
</Columns>
</asp:GridView>
<xy:page ID="page1" runat="server" />
</form></body></html>
