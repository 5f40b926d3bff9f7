<%@ Page Language="C#" AutoEventWireup="false" Inherits="xymanage_MessageManage_SysMessageList" %>
<%@ Register TagPrefix="xy" TagName="page" Src="~/xymanage/UserControl/page.ascx" %>
<!DOCTYPE html>
<html><head><title>系统留言</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1>系统留言</h1>
<p>类型 <asp:DropDownList ID="ddlSmType" runat="server">
<asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="0">通用留言</asp:ListItem><asp:ListItem Value="1">供求留言</asp:ListItem>
<asp:ListItem Value="2">加工留言</asp:ListItem><asp:ListItem Value="3">招商代理留言</asp:ListItem><asp:ListItem Value="4">服务留言</asp:ListItem>
<asp:ListItem Value="5">展会留言</asp:ListItem><asp:ListItem Value="6">品牌留言</asp:ListItem></asp:DropDownList>
<asp:Button ID="btnFind" runat="server" Text="查找" OnClick="btnFind_Click" /> <asp:Button ID="lnkAdd" runat="server" Text="添加" OnClick="lnkAdd_Click" /></p>
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="SM_ID">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="SM_ID" HeaderText="编号" />
<asp:TemplateField HeaderText="类型"><ItemTemplate><%# GetType(Eval("SM_Type").ToString()) %></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="SM_Title" HeaderText="标题" />
<asp:BoundField DataField="SM_Content" HeaderText="内容" />
<asp:HyperLinkField Text="修改" DataNavigateUrlFields="SM_ID" DataNavigateUrlFormatString="SysMessageInfo.aspx?SM_ID={0}" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" />
<p><input type="checkbox" id="chkAll" runat="server" onclick="checkall(this)" />全选
<asp:Button ID="lnkDel" runat="server" Text="删除" OnClick="lnkDel_Click" /></p>
<xy:page ID="page1" runat="server" />
</form></body></html>
