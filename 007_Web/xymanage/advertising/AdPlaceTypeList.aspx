<%@ Page Language="C#" Inherits="xymanage_advertising_AdPlaceTypeList" %>
<%@ Register TagPrefix="xy" TagName="page" Src="~/xymanage/UserControl/page.ascx" %>
<!DOCTYPE html>
<html><head runat="server"><title>广告位类别</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1 id="caption" runat="server">广告位类别列表</h1>
<p><asp:Button ID="lnkAdd" runat="server" Text="添加根类别" OnClick="lnkAdd_Click" /> <asp:Button ID="lnkA" runat="server" Text="添加子类别" Visible="false" OnClick="lnkA_Click" /></p>
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="AT_ID" OnRowDataBound="gvlist_RowDataBound">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="AT_ID" HeaderText="序号" />
<asp:HyperLinkField DataTextField="AT_Name" HeaderText="名称" DataNavigateUrlFields="AT_ID" DataNavigateUrlFormatString="AdPlaceTypeList.aspx?AT_PID={0}" />
<asp:BoundField DataField="AT_Alt" HeaderText="说明" />
<asp:BoundField DataField="AT_PID" HeaderText="上级类别" />
<asp:HyperLinkField Text="修改" DataNavigateUrlFields="AT_ID" DataNavigateUrlFormatString="AdPlaceType.aspx?Type=1&amp;AT_ID={0}" />
<asp:HyperLinkField Text="添加子类别" DataNavigateUrlFields="AT_ID" DataNavigateUrlFormatString="AdPlaceType.aspx?Type=0&amp;AT_ID={0}" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" />
<p><asp:Button ID="lnkDel" runat="server" Text="删除" OnClick="lnkDel_Click" /></p>
<xy:page ID="page1" runat="server" />
</form></body></html>
