<%@ Page Language="C#" Inherits="xymanage_KeyWord_KeywordTimesInfo" %>
<!DOCTYPE html>
<html><head runat="server"><title>竞价批次</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1>竞价批次</h1>
<input type="hidden" id="kttype" runat="server" /><input type="hidden" id="keywordid" runat="server" />
<p>标题 <asp:TextBox ID="tbkwtitle" runat="server" /></p>
<p>底价 <asp:TextBox ID="tbbaseprice" runat="server" /> 一口价 <asp:TextBox ID="tbfiexdprice" runat="server" Text="0" /></p>
<p>竞价时段 <input type="text" id="begintime" runat="server" /> ～ <input type="text" id="endtime" runat="server" /></p>
<p>每次加价 <asp:TextBox ID="tbaddmin" runat="server" /> ～ <asp:TextBox ID="tbaddmax" runat="server" Text="0" /></p>
<p>投放时段 <input type="text" id="puttime" runat="server" /> ～ <input type="text" id="putendtime" runat="server" /></p>
<p><asp:Button ID="btadd" runat="server" Text="保存" OnClick="btadd_Click" /> <input type="button" id="btcancel" runat="server" value="返回" /></p>
</form></body></html>
