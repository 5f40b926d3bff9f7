<%@ Page Language="C#" %><%-- 页面之间按此名链接，转到 AdPlaceTypeList.aspx --%><% Response.Redirect("AdPlaceTypeList.aspx" + Request.Url.Query); %>
