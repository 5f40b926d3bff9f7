<%@ Page Language="C#" AutoEventWireup="false" Inherits="xymanage_news_AnomulyNewsList" %>
<%@ Register TagPrefix="xy" TagName="page" Src="~/xymanage/UserControl/page.ascx" %>
<!DOCTYPE html>
<html><head><title>不规则新闻</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1>不规则新闻</h1>
<p><a href="AnomulyNewsInfo.aspx">添加不规则新闻</a></p>
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="AI_ID" OnRowCommand="gvlist_RowCommand" OnRowDataBound="gvlist_RowDataBound">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="AI_ID" HeaderText="编号" />
<asp:BoundField DataField="AI_Title" HeaderText="标题" />
<asp:BoundField DataField="AI_Link" HeaderText="链接" />
<asp:TemplateField HeaderText="添加时间"><ItemTemplate><%# GetAddTime(Eval("AI_AddTime").ToString()) %></ItemTemplate></asp:TemplateField>
<asp:ButtonField HeaderText="推荐" DataTextField="AI_IsCommend" CommandName="SetIsCommend" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" />
<p><input type="checkbox" id="chkAll" runat="server" onclick="checkall(this)" />全选
<asp:Button ID="lnkDel" runat="server" Text="删除" OnClick="lnkDel_Click" /></p>
<xy:page ID="page1" runat="server" />
</form></body></html>
