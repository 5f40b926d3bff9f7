<%@ Page Language="C#" Inherits="xymanage_Demand_MachiningTypeInfo" %>
<!DOCTYPE html>
<html><head><title>加工类别</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1>加工类别</h1>
<p>上级类别 <asp:TextBox ID="tbpmtname" runat="server" /><input type="hidden" id="hdmtid" runat="server" /><input type="hidden" id="hdbid" runat="server" /></p>
<p>类别名称 <asp:TextBox ID="tbmtname" runat="server" TextMode="MultiLine" /> <asp:Label ID="lbremark" runat="server" Text="添加多个类别时以逗号分隔" /></p>
<p>所属模块 <asp:DropDownList ID="ddlmodul" runat="server" /></p>
<p><asp:Button ID="btadd" runat="server" Text="确定" OnClick="btadd_Click" /> <input type="button" value="返回" onclick="history.back()" /></p>
</form></body></html>
