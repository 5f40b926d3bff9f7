<%@ Page Language="C#" AutoEventWireup="false" Inherits="xymanage_KeyWord_KeywordTimesList" %>
<%@ Register TagPrefix="xy" TagName="page" Src="~/xymanage/UserControl/page.ascx" %>
<!DOCTYPE html>
<html><head id="Head1" runat="server"><title>竞价批次</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form2" runat="server">
<h1>竞价批次</h1>
<p><asp:Button ID="lnkAdd" runat="server" Text="新增批次" OnClick="lnkAdd_Click" />
<asp:DropDownList ID="ddlSort" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSort_SelectedIndexChanged">
<asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">未结束</asp:ListItem><asp:ListItem Value="2">投放中</asp:ListItem></asp:DropDownList></p>
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="KT_ID,KT_EndSign" OnRowCommand="gvlist_RowCommand" OnRowDataBound="gvlist_RowDataBound">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="KT_ID" HeaderText="编号" />
<asp:BoundField DataField="KI_Name" HeaderText="关键字" />
<asp:HyperLinkField DataTextField="KT_Title" HeaderText="批次" DataNavigateUrlFields="KT_ID" DataNavigateUrlFormatString="KeywordTimesShow.aspx?id={0}" />
<asp:BoundField DataField="KT_BasePrice" HeaderText="当前价" />
<asp:BoundField DataField="TipTopMoney" HeaderText="最高出价" />
<asp:TemplateField HeaderText="成交价"><ItemTemplate><%# GetEndPrice(Eval("KT_EndPrice").ToString()) %></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="状态"><ItemTemplate><%# GetState(Eval("KT_BeginTime"), Eval("KT_EndTime"), Eval("KT_EndSign")) %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><a href="<%# SetUrl(Eval("KT_BeginTime"), Eval("KT_ID")) %>"><%# SetText(Eval("KT_BeginTime")) %></a></ItemTemplate></asp:TemplateField>
<asp:ButtonField Text="点此结束" CommandName="end" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" />
<p><input type="checkbox" id="chkAll" runat="server" onclick="checkall(this)" />全选 <asp:Button ID="lnkDel" runat="server" Text="删除" OnClick="lnkDel_Click" /></p>
<xy:page ID="page1" runat="server" />
</form></body></html>
