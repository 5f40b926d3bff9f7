<%@ Control Language="C#" Inherits="xymanage_UserControl_page" %>
<div class="pager">共 <%= RecTotal %> 条 第 <%= CurPage %>/<%= PageCount %> 页
<asp:LinkButton ID="first" runat="server" CommandArgument="first" OnCommand="Go">首页</asp:LinkButton>
<asp:LinkButton ID="prev" runat="server" CommandArgument="prev" OnCommand="Go">上一页</asp:LinkButton>
<asp:LinkButton ID="next" runat="server" CommandArgument="next" OnCommand="Go">下一页</asp:LinkButton>
<asp:LinkButton ID="last" runat="server" CommandArgument="last" OnCommand="Go">尾页</asp:LinkButton></div>
