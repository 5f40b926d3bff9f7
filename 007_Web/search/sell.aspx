<%@ Page Language="C#" Inherits="DRALEVIA.Page.search.sell" %>
<!-- #include virtual="/inc/top.inc" -->
<script>function GetClickNum() {} function attachScript() {}</script>
<% string flag = pageinfo.ModuleFlag; long id = DRALEVIA.Core.MyConvert.GetInt64(infoid);
   DRALEVIA.Model.BaseInfo info = flag == "offer" ? (DRALEVIA.Model.BaseInfo)offerinfo : flag == "machining" ? (DRALEVIA.Model.BaseInfo)machininginfo
       : flag == "investment" ? (DRALEVIA.Model.BaseInfo)investmentinfo : serviceinfo;
   string tab = flag == "offer" ? "i_Supply" : flag == "machining" ? "i_Demand" : flag == "investment" ? "i_InviteBusinessmanInfo" : "i_ServiceInfo"; %>
<p class="nav"><%= pageinfo.Navigation %></p>
<h1><%: info.Title %></h1>
<p>分类：<%: info.SortName %> 发布时间：<%: info.PublishTime.ToShortDateString() %> 截止：<%: info.EndTime.ToShortDateString() %></p>
<p><img src="<%: GetInfoImgHref(tab, id) %>" width="200"> <a href="picture.aspx?flag=<%: linkmodule %>&amp;id=<%: infoid %>">查看图片</a></p>
<% foreach (System.Data.DataRow r in dtimg.Rows) { %><img src="<%: r["S_URL"] %><%: r["At_Path"] %>" width="100"> <% } %>
<% if (flag == "offer") { %>
<p>价格：<%: offerinfo.Price %> / <%: offerinfo.Unit %> 起订量：<%: offerinfo.LeastNum %> 供货总量：<%: offerinfo.CountNum %> <a href="orderadd.aspx?flag=offer&amp;infoid=<%: infoid %>">在线订购</a></p>
<% } else if (flag == "machining") { %>
<p>价格：<%: machininginfo.Price %> / <%: machininginfo.Unit %> 起订量：<%: machininginfo.LeastNum %> 总量：<%: machininginfo.CountNum %></p>
<% } else if (flag == "investment") { %>
<p>招商地区：<%: investmentinfo.A_Area %> 原有产品：<%: investmentinfo.QuondamProduct %> 网址：<%: investmentinfo.URL %></p>
<p>要求：<%: investmentinfo.Demand %> 支持：<%: investmentinfo.Support %></p>
<% } %>
<div class="content"><%= info.InfoContent %></div>
<table class="fields"><%= filedbody %></table>
<% if (eui != null) { %><p>发布者：<%: eui.Name %>（<%: eu == null ? "" : eu.LoginName %>） 联系人：<%: eui.LinkMan %> 电话：<%: eui.Telephone %> 地区：<%: areaname %></p><% } %>
<p class="message"><%: titleinfo %></p>
<% if (dtm != null) { foreach (System.Data.DataRow r in dtm.Rows) { %><p><%: r["SM_Title"] %></p><% } } %>
<div class="about"><%= pageinfo.AboutInfo %></div>
<div id="aboutproduct"><a href="/Common/webservice.ashx?AC=xy003&amp;InfoID=<%: infoid %>">相关产品</a></div>
<!-- #include virtual="/inc/bottom.inc" -->
