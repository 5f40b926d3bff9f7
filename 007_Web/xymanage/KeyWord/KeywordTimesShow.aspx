<%@ Page Language="C#" Inherits="xymanage_KeyWord_KeywordTimesShow" %>
<!DOCTYPE html>
<html><head runat="server"><title>查看竞价批次</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1>查看竞价批次</h1>
<p>标题 <asp:Label ID="lbtitle" runat="server" />，关键字 <asp:Label ID="lbkiname" runat="server" />，状态 <asp:Label ID="lbestate" runat="server" /></p>
<p>底价 <asp:Label ID="lbbaseprice" runat="server" />，每次加价 <asp:Label ID="lbaddmin" runat="server" /> ～ <asp:Label ID="lbaddmax" runat="server" />，成交价 <asp:Label ID="lbendprice" runat="server" /></p>
<p>竞价时段 <asp:Label ID="lbbegintime" runat="server" /> ～ <asp:Label ID="lbendtime" runat="server" />，投放时段 <asp:Label ID="lbputtime" runat="server" /> ～ <asp:Label ID="lbputendtime" runat="server" /></p>
<p>排名 1 <asp:Label ID="lbuse1" runat="server" />，2 <asp:Label ID="lbuse2" runat="server" />，3 <asp:Label ID="lbuse3" runat="server" /></p>
<p><asp:HyperLink ID="HL" runat="server" Text="出价记录" /> <input type="button" id="btnback" runat="server" value="返回" /></p>
</form></body></html>
