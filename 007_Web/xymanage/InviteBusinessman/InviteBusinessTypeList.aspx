<%@ Page Language="C#" %><%-- 页面之间按此名链接，转到 TypeList.aspx --%><% Response.Redirect("TypeList.aspx" + Request.Url.Query); %>
