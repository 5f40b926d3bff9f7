<%@ Page Language="C#" Inherits="xymanage_HtmlPageManage_Default" %>
<!DOCTYPE html>
<html><head><title>静态页管理</title>
<script>
// 生成 folder（index 为网站首页）的首页静态页，显示结果后刷新
function createindex(folder) {
    var x = new XMLHttpRequest();
    x.open("GET", "CreateHtmlPage.aspx?type=" + folder, false);
    x.send();
    alert(x.responseText);
    location.reload();
}
</script>
<!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<table>
<tr><td>网站首页</td><td><asp:Label ID="lblindexdate" runat="server" /></td>
<td><input type="button" id="btnindex" runat="server" onclick="createindex('index')" /> <asp:Button ID="btnDelDef" runat="server" Text="删除" OnClick="btnDelDef_Click" /> <asp:HyperLink ID="hlindex" runat="server" Target="_blank">查看</asp:HyperLink></td></tr>
<tr><td>人才首页</td><td><asp:Label ID="lbljobindex" runat="server" /></td>
<td><input type="button" id="btnjobindex" runat="server" onclick="createindex('job')" /> <asp:Button ID="btndeljob" runat="server" Text="删除" OnClick="btndeljob_Click" /> <asp:HyperLink ID="hljobindex" runat="server" Target="_blank">查看</asp:HyperLink></td></tr>
<tr><td>品牌首页</td><td><asp:Label ID="lblbrandindex" runat="server" /></td>
<td><input type="button" id="btnbrandindex" runat="server" onclick="createindex('brand')" /> <asp:Button ID="btndelbrand" runat="server" Text="删除" OnClick="btndelbrand_Click" /> <asp:HyperLink ID="hlbrandindex" runat="server" Target="_blank">查看</asp:HyperLink></td></tr>
<tr><td>企业首页</td><td><asp:Label ID="lblcorporationindex" runat="server" /></td>
<td><input type="button" id="btncorporationindex" runat="server" onclick="createindex('company')" /> <asp:Button ID="btndelCom" runat="server" Text="删除" OnClick="btndelCom_Click" /> <asp:HyperLink ID="hlcorporationindex" runat="server" Target="_blank">查看</asp:HyperLink></td></tr>
<tr><td>资讯首页</td><td><asp:Label ID="lblnewsindex" runat="server" /></td>
<td><input type="button" id="btnnewsindex" runat="server" onclick="createindex('news')" /> <asp:Button ID="btndelnews" runat="server" Text="删除" OnClick="btndelnews_Click" /> <asp:HyperLink ID="hlnewsindex" runat="server" Target="_blank">查看</asp:HyperLink></td></tr>
<tr><td><asp:DropDownList ID="ddlmodule" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlmodule_SelectedIndexChanged" /></td><td><asp:Label ID="lblmoduleindex" runat="server" /></td>
<td><input type="button" id="btnmodule" runat="server" /> <asp:Button ID="btndelmodule" runat="server" Text="删除" OnClick="btndelmodule_Click" /> <asp:HyperLink ID="hlmodule" runat="server" Target="_blank">查看</asp:HyperLink></td></tr>
</table>
</form></body></html>
