<%@ Page Language="C#" Inherits="DRALEVIA.Page.index" %>
<!-- #include virtual="/inc/top.inc" -->
<h1><%: webInfo.WebName %></h1>
<ul class="ad">{XY_index_ad}</ul>
<h2><a href="/offer/index.aspx">供求信息</a></h2>
<ul class="label">{XY_offer_list}</ul>
<h2><a href="/machining/index.aspx">加工信息</a></h2>
<ul class="label">{XY_machining_list}</ul>
<h2><a href="/investment/index.aspx">招商信息</a></h2>
<ul class="label">{XY_investment_list}</ul>
<h2><a href="/service/index.aspx">服务信息</a></h2>
<ul class="label">{XY_service_list}</ul>
<h2><a href="/exhibition/index.aspx">展会信息</a></h2>
<ul class="label">{XY_exhibition_list}</ul>
<h2><a href="/brand/index.aspx">品牌</a></h2>
<ul class="label">{XY_brand_list}</ul>
<h2><a href="/company/index.aspx">企业</a></h2>
<ul class="label">{XY_company_list}</ul>
<h2><a href="/job/index.aspx">招聘</a></h2>
<ul class="label">{XY_job_list}</ul>
<h2><a href="/news/index.aspx">资讯</a></h2>
<ul class="label">{XY_news_list}</ul>
<h2>专题</h2>
<ul class="label">{XY_topic_list}</ul>
<h2>友情链接</h2>
<ul class="label">{XY_friend_link}</ul>
<!-- #include virtual="/inc/bottom.inc" -->
