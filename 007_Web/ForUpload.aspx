<%@ Page Language="C#" Inherits="DRALEVIA.Page.ForUpload" %>
