<%@ Page Language="C#" %><%-- 页面之间按此名链接，转到 TyepInfo.aspx --%><% Response.Redirect("TyepInfo.aspx" + Request.Url.Query); %>
