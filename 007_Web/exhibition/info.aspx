<%@ Page Language="C#" Inherits="DRALEVIA.Page.exhibition.info" %>
<!-- #include virtual="/inc/top.inc" -->
<p class="nav"><%= pageinfo.Navigation %></p>
<h1><%: showinfo.Infotitle %></h1>
<p>展期：<%: showinfo.BeginTime.ToShortDateString() %> 至 <%: showinfo.EndTime.ToShortDateString() %> 地点：<%: showinfo.Place %> 主办：<%: showinfo.Sponsor %></p>
<p><a href="/search/picture.aspx?flag=exhibition&amp;id=<%: showinfo.InfoID %>">查看图片</a></p>
<div class="content"><%= showinfo.Contents %></div>
<!-- #include virtual="/inc/bottom.inc" -->
