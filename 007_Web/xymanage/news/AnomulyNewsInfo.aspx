<%@ Page Language="C#" Inherits="xymanage_news_AnomulyNewsInfo" %>
<!DOCTYPE html>
<html><head><title>添加不规则新闻</title><!-- #include virtual="/inc/admin.inc" -->
<script>
function addrow() {
  var row = document.getElementById("MostlyTable").insertRow(-1);
  row.innerHTML = document.getElementById("newsrow").innerHTML;
  var hidden = document.getElementById("addtable"); hidden.value = parseInt(hidden.value || "1") + 1;
}
</script>
<form id="form1" runat="server">
<h1 id="caption" runat="server">添加不规则新闻</h1>
<p>一行新闻由几条标题与链接组成；颜色默认为 <input type="hidden" id="anomulynewscolor" runat="server" /><%= anomulynewscolor.Value %></p>
<table id="MostlyTable" runat="server">
<tr id="newsrow"><td id="td1" runat="server">标题 <input name="anomulynewstitle"> 链接 <input name="anomulynewsurl"> 颜色 <input name="newscolor" size="8">
<select name="opentype"><option value="0">本窗口打开</option><option value="1">新窗口打开</option></select></td></tr>
</table>
<input type="hidden" id="addtable" runat="server" value="1" />
<p><input type="button" value="再加一条" onclick="addrow()" />
<asp:Button ID="btok" runat="server" Text="添加" OnClick="btok_Click" />
<input type="button" id="btcancel" runat="server" value="返回" onserverclick="btcancel_ServerClick" /></p>
</form></body></html>
