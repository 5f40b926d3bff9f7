<%@ Page Language="C#" Inherits="xymanage_LabelManage_Infoset" %>
<!DOCTYPE html>
<html><head><title>信息列表标签</title><!-- #include virtual="/inc/labeldialog.inc" --><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1><%: pageTitle %>列表标签</h1>
<p>信息类型 <asp:DropDownList ID="ddltype" runat="server" /></p>
<p>调用数量 <asp:TextBox ID="tbnum" runat="server" Text="10" /> 标题字数 <asp:TextBox ID="tbtitlenum" runat="server" Text="30" />
 公司名称字数 <asp:TextBox ID="tbcorporationNum" runat="server" /> 点击次数 <asp:TextBox ID="tbclicknum" runat="server" /></p>
<p>排序字段 <asp:DropDownList ID="ddlorderColumuName" runat="server" />
 <asp:DropDownList ID="ddlorder" runat="server"><asp:ListItem Value="desc">降序</asp:ListItem><asp:ListItem Value="asc">升序</asp:ListItem></asp:DropDownList></p>
<p>打开方式 <asp:DropDownList ID="ddllinktype" runat="server"><asp:ListItem Value="_blank">新窗口</asp:ListItem><asp:ListItem Value="_self">本窗口</asp:ListItem></asp:DropDownList>
 标签样式 <asp:DropDownList ID="ddlLabelStyle" runat="server"><asp:ListItem Value="date">标题和日期</asp:ListItem><asp:ListItem Value="list">标题</asp:ListItem><asp:ListItem Value="company">标题和公司</asp:ListItem><asp:ListItem Value="image">图片和标题</asp:ListItem></asp:DropDownList></p>
<asp:Button ID="Button1" runat="server" Text="确定" OnClientClick="return labelvalidate(4);" OnClick="Button1_Click" />
</form></body></html>
