<%@ Page Language="C#" Inherits="xymanage_advertising_AdPlaceType" %>
<!DOCTYPE html>
<html><head runat="server"><title>广告位类别</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1>广告位类别</h1>
<p>上级类别 <asp:TextBox ID="tbpadtypename" runat="server" /><input type="hidden" id="adtypeid" runat="server" /></p>
<p>名称 <asp:TextBox ID="tbadtypename" runat="server" /></p>
<p>说明 <asp:TextBox ID="tbadtypeexp" runat="server" /></p>
<p><asp:Button ID="btadd" runat="server" Text="保存" OnClick="btadd_Click" /> <input type="submit" id="btcancoo" runat="server" value="取消" onserverclick="btcancoo_ServerClick" /></p>
</form></body></html>
