<%@ Page Language="C#" Inherits="DRALEVIA.Web.xymanage.LabelManage.TopicSet" %>
<!DOCTYPE html>
<html><head><title>专题标签</title><!-- #include virtual="/inc/labeldialog.inc" --><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<p><asp:HyperLink ID="hlbase" runat="server" NavigateUrl="#base">专题列表</asp:HyperLink> <asp:HyperLink ID="hlpage" runat="server" NavigateUrl="#page">专题分页列表</asp:HyperLink></p>
<fieldset id="base"><legend>专题列表</legend>
<p>专题分类 <asp:DropDownList ID="ddlTopicClass" runat="server" /> 调用数量 <asp:TextBox ID="tbnum" runat="server" Text="10" />
 标题字数 <asp:TextBox ID="tbtitlenum" runat="server" Text="20" /> 浏览次数 <asp:TextBox ID="tbclicknum" runat="server" /></p>
<p>排序字段 <asp:DropDownList ID="ddlorderColumuName" runat="server" />
 <asp:DropDownList ID="ddlorder" runat="server"><asp:ListItem Value="desc">降序</asp:ListItem><asp:ListItem Value="asc">升序</asp:ListItem></asp:DropDownList>
 日期格式 <asp:DropDownList ID="ddldatetype" runat="server"><asp:ListItem Value="">不显示</asp:ListItem><asp:ListItem Value="yyyy-MM-dd">2008-01-31</asp:ListItem><asp:ListItem Value="MM-dd">01-31</asp:ListItem></asp:DropDownList></p>
<p>是否推荐 <asp:DropDownList ID="ddlCommend" runat="server"><asp:ListItem Value="">不限</asp:ListItem><asp:ListItem Value="1">推荐</asp:ListItem><asp:ListItem Value="0">未推荐</asp:ListItem></asp:DropDownList>
 是否显示缩略图 <asp:DropDownList ID="ddlimg" runat="server"><asp:ListItem Value="">不限</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList></p>
<asp:Button ID="Button1" runat="server" Text="确定" OnClientClick="return labelvalidate(3);" OnClick="Button1_Click" />
</fieldset>
<fieldset id="page"><legend>专题分页列表</legend>
<p>每页数量 <asp:TextBox ID="tbpagenum" runat="server" Text="20" /> 标题字数 <asp:TextBox ID="tbpagetitlenum" runat="server" Text="30" /></p>
<p>排序字段 <asp:DropDownList ID="ddlpageorder" runat="server" />
 <asp:DropDownList ID="ddlpagedesc" runat="server"><asp:ListItem Value="desc">降序</asp:ListItem><asp:ListItem Value="asc">升序</asp:ListItem></asp:DropDownList>
 日期格式 <asp:DropDownList ID="ddlpagedatetype" runat="server"><asp:ListItem Value="">不显示</asp:ListItem><asp:ListItem Value="yyyy-MM-dd">2008-01-31</asp:ListItem><asp:ListItem Value="MM-dd">01-31</asp:ListItem></asp:DropDownList></p>
<asp:Button ID="Button3" runat="server" Text="确定" OnClick="Button3_Click" />
</fieldset>
</form></body></html>
