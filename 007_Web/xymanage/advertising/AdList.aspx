<%@ Page Language="C#" AutoEventWireup="false" Inherits="advertising_AdList" %>
<%@ Register TagPrefix="xy" TagName="page" Src="~/xymanage/UserControl/page.ascx" %>
<!DOCTYPE html>
<html><head runat="server"><title>广告条</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1>广告条</h1>
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="AD_ID" OnRowDataBound="gvlist_RowDataBound">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="AD_ID" HeaderText="序号" />
<asp:BoundField DataField="AD_Name" HeaderText="名称" />
<asp:BoundField DataField="AP_Name" HeaderText="广告位" />
<asp:TemplateField HeaderText="类型"><ItemTemplate><%# GetPic(Eval("AD_Type").ToString()) %></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="AD_LinkURL" HeaderText="链接" />
<asp:BoundField DataField="AD_PicURL" HeaderText="图片" />
<asp:BoundField DataField="AD_NoteText" HeaderText="文字" />
<asp:BoundField DataField="AD_Alt" HeaderText="提示" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" />
<p><asp:Button ID="lnkAdd" runat="server" Text="添加" OnClick="lnkAdd_Click" /> <asp:Button ID="lnkDel" runat="server" Text="删除" OnClick="lnkDel_Click" /></p>
<xy:page ID="page1" runat="server" />
</form></body></html>
