<%@ Page Language="C#" Inherits="xymanage_HtmlPageManage_business" %>
<!DOCTYPE html>
<html><head><title>信息静态页</title>
<script>
// 生成（del 为 true 时删除）所选模块（或其它内容）的信息静态页
function run(type, del) {
    var x = new XMLHttpRequest();
    x.open("GET", "CreateHtmlPage.aspx?type=" + type + "&strWhere=" + (del ? "&del=true" : ""), false);
    x.send();
    alert(x.responseText);
}
function selecthtmlmodule(s) { document.getElementById("moduletype").value = s.value; }
function selectothermodlue(s) { document.getElementById("moduletype").value = s.value; }
</script>
<!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<input type="hidden" id="hidweburl" runat="server" /><input type="hidden" id="hidsuffix" runat="server" /><input type="hidden" id="moduletype" value="offer" />
<p>模块 <asp:DropDownList ID="ddlmodule" runat="server" />
其它 <asp:DropDownList ID="ddlothermodule" runat="server"><asp:ListItem Value="brand">品牌</asp:ListItem><asp:ListItem Value="job">招聘</asp:ListItem><asp:ListItem Value="company">企业</asp:ListItem><asp:ListItem Value="news">资讯</asp:ListItem><asp:ListItem Value="newstype">资讯栏目</asp:ListItem></asp:DropDownList></p>
<p><input type="button" value="生成" onclick="run(document.getElementById('moduletype').value, false)" /> <input type="button" value="删除" onclick="run(document.getElementById('moduletype').value, true)" /></p>
</form></body></html>
