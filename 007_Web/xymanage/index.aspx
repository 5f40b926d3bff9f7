<%@ Page Language="C#" Inherits="xymanage_index" %>
<!DOCTYPE html>
<html><head><title>后台管理</title><!-- #include virtual="/inc/admin.inc" -->
<h1>后台管理</h1>
<h2>信息类别与审核</h2>
<ul>
<li><a href="InviteBusinessman/TypeList.aspx">招商代理类别</a></li>
<li><a href="Demand/MachiningTypeList.aspx">加工类别</a></li>
<li><a href="Surrogate/ServiceTypeList.aspx">服务类别</a></li>
<li><a href="ShowInfoManage/ShowTypeList.aspx">展会类别</a></li>
<li><a href="ShowInfoManage/ShowInfoList.aspx">展会信息审核</a></li>
<li><a href="basic/BrandTypeList.aspx">品牌类别</a></li>
<li><a href="basic/Post.aspx">工种</a></li>
</ul>
<h2>资讯与消息</h2>
<ul>
<li><a href="news/AnomulyNewsList.aspx">不规则新闻</a></li>
<li><a href="MessageManage/SysMessageList.aspx">系统留言</a></li>
</ul>
<h2>关键字竞价与广告</h2>
<ul>
<li><a href="KeyWord/KeywordList.aspx">关键字</a></li>
<li><a href="KeyWord/KeywordTimesList.aspx">竞价批次</a></li>
<li><a href="advertising/AdList.aspx">广告条</a></li>
<li><a href="advertising/AdPlaceTypeList.aspx">广告位类别</a></li>
</ul>
<h2>静态页与伪静态地址</h2>
<ul>
<li><a href="HtmlPageManage/Default.aspx">首页静态页</a></li>
<li><a href="HtmlPageManage/business.aspx">信息静态页</a></li>
<li><a href="HtmlPageManage/set.aspx">自动生成设置</a></li>
<li><a href="HtmlPageManage/HTMLSet.aspx">伪静态地址规则</a></li>
</ul>
<h2>系统设置</h2>
<ul>
<li><a href="SEO/Default.aspx">网站与模块首页SEO</a></li>
<li><a href="SEO/info.aspx">列表页与详细页SEO</a></li>
<li><a href="LabelManage/LabelEdit.aspx">标签</a></li>
<li><a href="basic/FaithSet.aspx">诚信值与虚拟币设置</a></li>
<li><a href="Define_BBS.aspx">论坛整合</a></li>
<li><a href="LogManage/LogList.aspx">操作日志</a></li>
</ul>
</body></html>
