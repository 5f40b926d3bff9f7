<%@ Page Language="C#" AutoEventWireup="false" Inherits="xymanage_basic_Post" %>
<%@ Register TagPrefix="xy" TagName="page" Src="~/xymanage/UserControl/page.ascx" %>
<!DOCTYPE html>
<html><head id="Head1" runat="server"><title>工种</title><!-- #include virtual="/inc/admin.inc" -->
<form id="Form1" runat="server">
<h1 id="msgtitle" runat="server">工种（职位类别）</h1>
<p>添加 <asp:TextBox ID="txtName" runat="server" /> <input type="submit" id="btnOk" runat="server" value="添加" onserverclick="btnOk_ServerClick" /></p>
<p id="Caption1" runat="server">修改 <asp:TextBox ID="Textbox1" runat="server" /> <asp:Button ID="Button2" runat="server" Text="修改" OnClick="Button2_Click" /></p>
<input type="hidden" id="hidPT_ID" runat="server" /><input type="hidden" id="key" runat="server" /><input type="hidden" id="va" runat="server" />
<asp:GridView ID="gvList" runat="server" AutoGenerateColumns="false" DataKeyNames="P_ID" OnRowCommand="gvList_RowCommand" OnPageIndexChanging="gvList_PageIndexChanging">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="P_ID" HeaderText="编号" />
<asp:BoundField DataField="P_Name" HeaderText="名称" />
<asp:ButtonField Text="修改" CommandName="up" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" />
<p><input type="checkbox" id="chkAll" runat="server" onclick="checkall(this)" />全选
<asp:Button ID="btndelete" runat="server" Text="删除" OnClick="btndelete_Click" /></p>
<xy:page ID="Page1" runat="server" />
</form></body></html>
