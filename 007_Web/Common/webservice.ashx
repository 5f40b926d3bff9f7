<%@ WebHandler Language="C#" Class="DRALEVIA.Web.Common.Handler" %>
