<%@ Page Language="C#" Inherits="DRALEVIA.Page.index" %>
<!-- #include virtual="/inc/top.inc" -->
<%-- 首页的内容（标签）随“标签与前台模块页”加入 --%>
<!-- #include virtual="/inc/bottom.inc" -->
