<%@ Page Language="C#" AutoEventWireup="false" Inherits="xymanage_KeyWord_KeywordList" %>
<%@ Register TagPrefix="xy" TagName="page" Src="~/xymanage/UserControl/page.ascx" %>
<!DOCTYPE html>
<html><head runat="server"><title>关键字管理</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1>关键字管理</h1>
<p>添加 <asp:TextBox ID="tbname" runat="server" /> <input type="submit" id="btadd" runat="server" value="添加" onserverclick="btadd_ServerClick" /></p>
<p>修改 <asp:TextBox ID="tbupdate" runat="server" /> <asp:Button ID="btnupdate" runat="server" Text="修改" OnClick="btnupdate_Click" /><input type="hidden" id="KIID" runat="server" /></p>
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="KI_ID" OnRowCommand="gvlist_RowCommand" OnRowDataBound="gvlist_RowDataBound">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="KI_ID" HeaderText="编号" />
<asp:BoundField DataField="KI_Name" HeaderText="关键字" />
<asp:BoundField DataField="KI_Sign" HeaderText="来源" />
<asp:BoundField DataField="KI_SearchNum" HeaderText="搜索次数" />
<asp:ButtonField Text="修改" CommandName="up" />
<asp:HyperLinkField Text="开始竞价" DataNavigateUrlFields="KI_ID" DataNavigateUrlFormatString="KeywordTimesInfo.aspx?kiid={0}" />
<asp:HyperLinkField Text="竞价批次" DataNavigateUrlFields="KI_ID" DataNavigateUrlFormatString="KeywordTimesList.aspx?id={0}" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" />
<p><asp:Button ID="btndelete" runat="server" Text="删除" OnClick="btndelete_Click" /></p>
<xy:page ID="Page1" runat="server" />
</form></body></html>
