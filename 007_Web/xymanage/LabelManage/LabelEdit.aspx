<%@ Page Language="C#" Inherits="xymanage_LabelManage_LabelEdit" %>
<!DOCTYPE html>
<html><head><title>标签</title><!-- #include virtual="/inc/admin.inc" -->
<script type="text/javascript">
// 标签对话框生成的定义（AddressSet、TopicSet 调用本函数，Infoset 留在其 returnValue 中）
function setLabelValue(value) { if (value) document.getElementById("tbcontent").value = "{" + value + "}"; }
</script>
<h1>标签</h1>
<form id="form1" runat="server">
<p>标签名称 {XY_<asp:TextBox ID="tbname" runat="server" />}</p>
<p>标签定义 <asp:TextBox ID="tbcontent" runat="server" TextMode="MultiLine" Rows="4" Columns="80" /></p>
<p><asp:Button ID="btnsave" runat="server" Text="保存" OnClick="btnsave_Click" /></p>
</form>
<p>生成定义：<a href="Infoset.aspx?type=supply" target="dialog">供应</a> <a href="Infoset.aspx?type=demand" target="dialog">加工</a>
 <a href="Infoset.aspx?type=business" target="dialog">招商</a> <a href="Infoset.aspx?type=engage" target="dialog">招聘</a>
 <a href="Infoset.aspx?type=corporation" target="dialog">企业</a> <a href="AddressSet.aspx" target="dialog">网址</a> <a href="TopicSet.aspx" target="dialog">专题</a></p>
<iframe name="dialog" width="100%" height="360" onload="setLabelValue(this.contentWindow.returnValue)"></iframe>
</body></html>
