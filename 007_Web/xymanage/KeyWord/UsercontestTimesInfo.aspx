<%@ Page Language="C#" AutoEventWireup="false" Inherits="xymanage_KeyWord_UsercontestTimesInfo" %>
<%@ Register TagPrefix="xy" TagName="page" Src="~/xymanage/UserControl/page.ascx" %>
<!DOCTYPE html>
<html><head runat="server"><title>出价记录</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server">
<h1>出价记录</h1>
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="UT_ID" OnRowDataBound="gvlist_RowDataBound">
<Columns>
<asp:BoundField DataField="UT_ID" HeaderText="编号" />
<asp:BoundField DataField="UT_ID" HeaderText="名次" />
<asp:BoundField DataField="KI_Name" HeaderText="关键字" />
<asp:HyperLinkField DataTextField="KT_Title" HeaderText="批次" DataNavigateUrlFields="KT_ID" DataNavigateUrlFormatString="KeywordTimesShow.aspx?id={0}" />
<asp:BoundField DataField="UI_Name" HeaderText="公司" />
<asp:BoundField DataField="UT_Money" HeaderText="出价" />
<asp:BoundField DataField="UT_Counts" HeaderText="次数" />
<asp:BoundField DataField="UT_Time" HeaderText="时间" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" />
<p><input type="button" id="btnback" runat="server" value="返回" /></p>
<xy:page ID="page1" runat="server" />
</form></body></html>
