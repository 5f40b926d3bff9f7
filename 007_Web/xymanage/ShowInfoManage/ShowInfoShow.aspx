<%@ Page Language="C#" Inherits="xymanage_ShowInfoManage_ShowInfoShow" %>
<!DOCTYPE html>
<html><head><title>展会信息审核</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1 id="caption" runat="server">展会信息审核</h1>
<p>展会名称：<asp:Label ID="lbtitle" runat="server" /></p>
<p>发布者：<asp:Label ID="lbuname" runat="server" /> 类别：<asp:Label ID="lbctname" runat="server" /> 发布时间：<asp:Label ID="lbaddtime" runat="server" /></p>
<p>展期：<asp:Label ID="lbbegintime" runat="server" /> 至 <asp:Label ID="lbendtime" runat="server" /> 地点：<asp:Label ID="lbplace" runat="server" /></p>
<p>主办：<asp:Label ID="lbsponsor" runat="server" /> 承办：<asp:Label ID="lbundertake" runat="server" /> 协办：<asp:Label ID="lbcoorganizor" runat="server" /></p>
<div><asp:Label ID="lbcontent" runat="server" /></div>
<p>审核状态：<asp:Label ID="lblMessage" runat="server" /></p>
<p><asp:Button ID="btAuditing" runat="server" Text="审核通过" OnClick="btAuditing_Click" />
<input type="button" id="btcancel" runat="server" value="返回" onserverclick="btcancel_ServerClick" /></p>
<h2>不通过审核</h2>
<p><asp:RadioButton ID="rbnoerror" runat="server" GroupName="err" Text="无违规" Checked="true" />
<asp:RadioButton ID="rbcommonerror" runat="server" GroupName="err" Text="一般违规" />
<asp:RadioButton ID="rbgravenesserror" runat="server" GroupName="err" Text="严重违规" /></p>
<p>原因 <textarea id="tareason" runat="server"></textarea> 建议 <textarea id="taadvice" runat="server"></textarea></p>
<p><asp:Button ID="btadd" runat="server" Text="不通过" OnClick="btadd_Click" /></p>
<input type="hidden" id="hdCIID" runat="server" /><input type="hidden" id="hdAID" runat="server" />
<input type="hidden" id="U_ID" runat="server" /><input type="hidden" id="Email" runat="server" />
</form></body></html>
