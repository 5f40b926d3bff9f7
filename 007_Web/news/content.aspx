<%@ Page Language="C#" Inherits="DRALEVIA.Page.news.content" %>
<!-- #include virtual="/inc/top.inc" -->
<script src="/js/news.js"></script>
<p><%= pageinfo.Navigation %></p>
<h1><%: newsinfo.Title %></h1>
<% if (newsinfo.SubTitle != "") { %><h2><%: newsinfo.SubTitle %></h2><% } %>
<p>作者 <%: newsinfo.Author %> 来源 <%: newsinfo.Origin %> 时间 <%: newsinfo.AddTime %> <%: newsinfo.ChargeState %></p>
<div class="content"><%= newsinfo.Content %></div>
<% if (newsinfo.Adjunct != "") { %><p>附件 <%= newsinfo.Adjunct %></p><% } %>
<!-- #include virtual="/inc/pager.inc" -->
<% if (newsinfo.IsAllowComment) { %><div id="discuss" data-nsid="<%: newsinfo.NewsId %>"></div>
<p><a href="comment.aspx?ns_id=<%: newsinfo.NewsId %>">查看评论</a></p><% } %>
<div class="about"><%= GetAboutInfo() %></div>
<!-- #include virtual="/inc/bottom.inc" -->
