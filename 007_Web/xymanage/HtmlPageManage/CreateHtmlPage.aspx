<%@ Page Language="C#" Inherits="xymanage_HtmlPageManage_CreateHtmlPage" %>
