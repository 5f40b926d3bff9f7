<%@ Page Language="C#" Inherits="xymanage_MessageManage_SysMessageInfo" %>
<!DOCTYPE html>
<html><head><title>系统留言</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1>系统留言</h1>
<p>类型 <asp:DropDownList ID="ddlSmType" runat="server">
<asp:ListItem Value="0">通用留言</asp:ListItem><asp:ListItem Value="1">供求留言</asp:ListItem><asp:ListItem Value="2">加工留言</asp:ListItem>
<asp:ListItem Value="3">招商代理留言</asp:ListItem><asp:ListItem Value="4">服务留言</asp:ListItem><asp:ListItem Value="5">展会留言</asp:ListItem>
<asp:ListItem Value="6">品牌留言</asp:ListItem></asp:DropDownList></p>
<p>标题 <asp:TextBox ID="tbtitle" runat="server" Columns="60" /></p>
<p>内容 <asp:TextBox ID="tbcontent" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></p>
<p><asp:Button ID="btok" runat="server" Text="保存" OnClick="btok_Click" /> <a href="SysMessageList.aspx">返回</a></p>
</form></body></html>
