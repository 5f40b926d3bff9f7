/*
 * Base class for front-end pages. OnLoad fills userinfo and pageinfo (post flag, page index, URL)
 * before raising the Load event, and Render captures the page HTML and replaces its labels before
 * writing it out. Every message-box helper ends in ShowMsgBox, which marks pageinfo, renders the
 * page at once and ends the request, so code after such a call does not run. The other helpers
 * build paging, navigation, SEO names, image links, exhibition form data and inquiry messages from
 * request fields and the inherited config, webInfo and moduleConfig.
 */
using System;
using System.Data;
using System.Reflection;
using System.Text;
using System.Web;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Model;

namespace DRALEVIA.Page
{
    /// <summary>
    /// 前台页面基类：页面在 OnLoad 中先调用 base.OnLoad(e)，再写入 pageinfo、seo 等字段，
    /// 模板（.aspx，见 007_Web/inc/top.inc）读出这些字段
    /// </summary>
    public partial class ForeBasePage : BasePage
    {
        /// <summary>各模块各类页面的SEO设置</summary>
        protected SEOConfig SEO = SEOConfig.Instance;
        /// <summary>登录的会员，未登录时为 null</summary>
        protected LoginUserInfo userinfo;
        /// <summary>当前信息的表名</summary>
        protected string tablename = "";

        /// <summary>
        /// 读取登录的会员、是否POST、页码与本页地址
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Read before base.OnLoad so that Load handlers and a derived page's own OnLoad
            // already have the logged-in user.
            userinfo = CheckUser.UserInfo;
            pageinfo.IsPost = XYRequest.IsPost();
            // 1 is the fallback passed to XYRequest.GetInt for the page index.
            pageinfo.PageIndex = XYRequest.GetInt("pageindex", 1);
            pageinfo.PageURL = Request.RawUrl;
            base.OnLoad(e);
        }

        /// <summary>
        /// 输出时把页面中的标签 {XY_名称} 换为标签生成的HTML
        /// </summary>
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // The page renders into a StringWriter first so the whole HTML can go through
            // LabelManager.Replace, with the query string, before anything reaches the response.
            System.IO.StringWriter html = new System.IO.StringWriter();
            base.Render(new System.Web.UI.HtmlTextWriter(html));
            writer.Write(DRALEVIA.Label.LabelManager.Replace(html.ToString(), Request.QueryString));
        }

        /// <summary>
        /// 无图片时显示的图片
        /// </summary>
        protected string SYS_NOIMAGE_PATH
        {
            // Built from config.WebURL and config.TemplatePath, so the image follows the
            // configured template.
            get { return config.WebURL + "templates/" + config.TemplatePath + "/images/WelcomeInfro_32.gif"; }
        }

        #region 消息框与跳转
        /// <summary>
        /// 以消息框代替页面内容显示 msg（见 ShowMsgBox）
        /// </summary>
        protected void GotoMsgBoxPage(string msg)
        {
            // Reuses whatever URL is already in pageinfo.MsgboxURL and adds no refresh meta.
            ShowMsgBox(msg, pageinfo.MsgboxURL, "");
        }

        /// <summary>
        /// 显示消息框，链接到 url
        /// </summary>
        protected void GotoMsgBoxPage(string msg, string url)
        {
            ShowMsgBox(msg, url, "");
        }

        /// <summary>
        /// 显示消息框，seconds 秒后转到 url
        /// </summary>
        protected void GotoMsgBoxPage(string msg, int seconds, string url)
        {
            // The url is attribute-encoded inside the meta tag; seconds 3 and url "/a" give
            // content "3; url=/a".
            ShowMsgBox(msg, url, "<meta http-equiv=\"refresh\" content=\"" + seconds + "; url=" + System.Web.HttpUtility.HtmlAttributeEncode(url) + "\">");
        }

        /// <summary>
        /// 页面（pageinfo.PageError 为 1，只显示消息框）立即输出，本次请求随之结束（Response.End），
        /// 其后的代码（基类之后页面自己的 OnLoad、事件处理）不再执行
        /// </summary>
        private void ShowMsgBox(string msg, string url, string meta)
        {
            // PageError 1 is what makes the template show only the message box.
            pageinfo.PageError = 1;
            pageinfo.MsgboxText = msg;
            pageinfo.MsgboxURL = url;
            // Meta is appended, so meta text added earlier stays.
            pageinfo.Meta += meta;
            // RenderControl calls the overridden Render, so label replacement still applies to the
            // message box output.
            RenderControl(CreateHtmlTextWriter(Response.Output));
            // Response.End aborts the request thread, which is why code after any GotoMsgBoxPage
            // call is skipped.
            Response.End();
        }

        /// <summary>
        /// 转到地址 url；url 不是地址（如带链接的提示文字）时以消息框显示
        /// </summary>
        protected void GotoPage(string url)
        {
            if (url.IndexOfAny(new[] { '<', ' ' }) < 0 && (url.StartsWith("/") || url.StartsWith("http://") || url.StartsWith("https://")))
                Response.Redirect(url);
            else
                GotoMsgBoxPage(url);
        }
        #endregion

        #region 分页
        /// <summary>
        /// 分页条写入 pageinfo.NumPage；baseUrl 见 BasePage.Pager
        /// </summary>
        protected void SetPagination(int pageIndex, string baseUrl, int totalRecord, int pageSize)
        {
            // Both paging helpers only forward to FPage, which writes the pager.
            FPage(pageIndex, baseUrl, totalRecord, pageSize);
        }

        /// <summary>
        /// 以 pageinfo.TotalRecord、PageSize 分页，地址为 pageUrl（可含 {p}）
        /// </summary>
        protected void ListPage(int pageIndex, string pageUrl)
        {
            // Uses the totals already stored in pageinfo, so TotalRecord and PageSize must be set
            // before this call.
            FPage(pageIndex, pageUrl, pageinfo.TotalRecord, pageinfo.PageSize);
        }
        #endregion

        #region 信息
        /// <summary>
        /// 验证码是否与 Session 中的（/Common/webservice.ashx?AC=xy001 生成）相同，不分大小写
        /// </summary>
        protected bool CheckCode(string code)
        {
            // An empty session value never matches, so with no code stored every code is rejected.
            // The comparison ignores case, and a null code is compared as "".
            string vnum = DRALEVIA.Core.Utils.GetSession("VNum");
            return vnum != "" && vnum.Equals(code ?? "", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 信息的自定义属性（分类 sortId 的字段）的HTML
        /// </summary>
        protected string GetFiledInnerHTML(long sortId, string moduleName, long fieldId)
        {
            // Builds a new Field for each call.
            return new Field().InitFiled(sortId, moduleName, fieldId);
        }

        /// <summary>
        /// 去掉信息各文字属性中的过滤词
        /// </summary>
        protected void FilterKeyWord(object info)
        {
            // Every public non-indexer string property that can be both read and written is run
            // through FiltrateKeyWord.LeachKeyWord. Null or empty values and properties of other
            // types are left alone.
            foreach (PropertyInfo p in info.GetType().GetProperties())
                if (p.PropertyType == typeof(string) && p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                {
                    string text = (string)p.GetValue(info, null);
                    if (!string.IsNullOrEmpty(text))
                        p.SetValue(info, FiltrateKeyWord.LeachKeyWord(text), null);
                }
        }

        /// <summary>
        /// 信息（表 tableName 中编号 infoId 的行）的第一张图片，没有时为 SYS_NOIMAGE_PATH
        /// </summary>
        protected string GetInfoImgHref(string tableName, long infoId)
        {
            // Looks up the image attachments of this info; the first row's S_URL and At_Path are
            // joined to form the link.
            DataTable dt = new Attachment().GetDataTable(infoId.ToString(), tableName, UploadFileType.Image);
            return dt.Rows.Count > 0 ? dt.Rows[0]["S_URL"].ToString() + dt.Rows[0]["At_Path"].ToString() : SYS_NOIMAGE_PATH;
        }

        /// <summary>
        /// 发布展会的表单（inc/leadfields.inc 与 inc/showfields.inc）中会员 userId 的展会：分类 hidTypeId、标题 infotitle、
        /// 内容 dralevia、信息有效天数 rad（config.DateType 时）或截止日期 EndDate、展期 txtbegintime 至 txtendtime、
        /// 地点 txtplace、主办单位 txtsponsor
        /// </summary>
        protected ShowInfo GetShowForm(long userId)
        {
            ShowInfo info = new ShowInfo();
            info.UserID = userId;
            // Text fields pass through RemoveHTMLForEditor, and the type id and dates through
            // MyConvert.
            info.Typeid = MyConvert.GetInt64(XYRequest.GetFormString("hidTypeId"));
            info.Infotitle = DRALEVIA.Core.Utils.RemoveHTMLForEditor(XYRequest.GetFormString("infotitle"));
            info.Contents = DRALEVIA.Core.Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
            info.Place = DRALEVIA.Core.Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtplace"));
            info.Sponsor = DRALEVIA.Core.Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtsponsor"));
            info.BeginTime = MyConvert.GetDateTime(XYRequest.GetFormString("txtbegintime"));
            info.EndTime = MyConvert.GetDateTime(XYRequest.GetFormString("txtendtime"));
            // With config.DateType the form gives a number of days (rad, defaulting to
            // webInfo.BusinessSetTime), so rad 30 ends the info 30 days from now. Otherwise the
            // posted EndDate is used and SHI_EndDate keeps its default.
            if (config.DateType)
            {
                info.SHI_EndDate = XYRequest.GetFormInt("rad", webInfo.BusinessSetTime);
                info.InfoEndTime = DateTime.Now.AddDays(info.SHI_EndDate);
            }
            else
            {
                info.InfoEndTime = MyConvert.GetDateTime(XYRequest.GetFormString("EndDate"));
            }
            return info;
        }
        #endregion
        #region 导航与快捷留言
        /// <summary>
        /// 类别列表页的地址（模块目录下的 sort 页）
        /// </summary>
        protected virtual string GetHref(string moduleName, long typeId)
        {
            // Falls back to the raw module name as the folder when moduleConfig has no such
            // module.
            ModuleInfo module = moduleConfig.GetItem(moduleName);
            string folder = module == null ? moduleName : module.SEName;
            // With IsBogusStatic the type id goes into the path, so folder offer, id 12 and suffix
            // html give "offer/sort-12.html"; otherwise the address is
            // "offer/sort.html?typeid=12".
            return webInfo.IsBogusStatic
                ? config.WebURL + folder + "/sort-" + typeId + "." + config.Suffix
                : config.WebURL + folder + "/sort." + config.Suffix + "?typeid=" + typeId;
        }

        /// <summary>
        /// 当前位置（首页、模块、类别的各级）写入 pageinfo.Navigation
        /// </summary>
        protected void UpdateNavigation(string moduleName, long typeId)
        {
            ModuleInfo module = moduleConfig.GetItem(moduleName);
            StringBuilder nav = new StringBuilder("<a href=\"" + config.WebURL + "\">首页</a>");
            // The module link is added only for a configured module, and its name is HTML-encoded.
            if (module != null)
                nav.Append(" &gt; <a href=\"" + config.WebURL + module.SEName + "/index." + config.Suffix + "\">" + HttpUtility.HtmlEncode(module.CName) + "</a>");
            // Adds one link per row of the class path, in the order GetClassPath returns them.
            // Each link comes from the virtual GetHref, so a derived page can change its form.
            foreach (DataRow row in XYClass.GetClassPath(moduleName, typeId).Rows)
                nav.Append(" &gt; <a href=\"" + HttpUtility.HtmlAttributeEncode(GetHref(moduleName, (long)row["ID"])) + "\">" + HttpUtility.HtmlEncode(row["Name"].ToString()) + "</a>");
            pageinfo.Navigation = nav.ToString();
        }

        /// <summary>
        /// 类别各级的名称，以 _ 连接，供 SEO 文字使用
        /// </summary>
        protected string GetAllClassNameForSEO(string moduleName, long typeId)
        {
            DataTable path = XYClass.GetClassPath(moduleName, typeId);
            string[] names = new string[path.Rows.Count];
            for (int i = 0; i < names.Length; i++)
                names[i] = path.Rows[i]["Name"].ToString();
            // Path names A and B give "A_B", and an empty path gives "".
            return string.Join("_", names);
        }

        /// <summary>
        /// 留言框的快捷留言：通用留言（SM_Type=0）和模块自己类型的系统消息（供求 1、加工 2、招商 3、服务 4、展会 5、品牌 6；
        /// 网店的联系页没有自己的类型），最多 webInfo.SystemMessageNumber 条
        /// </summary>
        protected DataTable GetExpressMessage(string moduleName)
        {
            // The lowercased name is looked up in the list. An unknown or null name gives index
            // -1, so type is 0 and only general messages load, while "service" is index 3 and
            // gives type 4.
            int type = Array.IndexOf(new[] { "offer", "machining", "investment", "service", "exhibition", "brand" }, (moduleName ?? "").ToLower()) + 1;
            // For service the filter reads " where SM_Type=0 or SM_Type=4", ordered by SM_ID.
            DataTable dt = new SysMessage().GetDataTable(" where SM_Type=0" + (type > 0 ? " or SM_Type=" + type : ""), " order by SM_ID");
            // Rows beyond SystemMessageNumber are dropped from the end, keeping the lowest SM_IDs;
            // a negative setting counts as 0 and empties the table.
            while (dt.Rows.Count > Math.Max(0, webInfo.SystemMessageNumber))
                dt.Rows.RemoveAt(dt.Rows.Count - 1);
            return dt;
        }

        /// <summary>
        /// 留言框（inc/inquiry.inc）提交的留言存为访客或登录的会员给会员 receiverId 的留言，结果以消息框显示：
        /// 标题 messtitle、内容 messcontent、验证码 vcode（webInfo 要求时，/Common/webservice.ashx?AC=xy001&amp;value=mess 生成），
        /// 访客的联系方式 companyname、linkman、telephone、email
        /// </summary>
        protected void SendInquiry(long receiverId)
        {
            // OnLoadEvents is cleared before any message box can be rendered.
            pageinfo.OnLoadEvents = "";
            string title = XYRequest.GetFormString("messtitle").Trim(), content = XYRequest.GetFormString("messcontent").Trim();
            // The code is checked before the empty-field test, and only when webInfo enables codes
            // for messages.
            if (webInfo.IsEnabledValidateCode(ValidateCodeItem.Message) && !CheckCode(XYRequest.GetFormString("vcode")))
            {
                GotoMsgBoxPage("验证码不正确！", Request.RawUrl);
                return;
            }
            if (title == "" || content == "")
            {
                GotoMsgBoxPage("留言标题和内容不能为空！", Request.RawUrl);
                return;
            }
            MessageInfo info = new MessageInfo { UR_ID = receiverId, M_Title = title, M_Content = content, M_RecverType = "user" };
            // A logged-in sender's details come from userinfo, with linkman as the name when
            // usertype is true and realname otherwise. A guest supplies only four form fields, and
            // U_ID stays unset.
            if (userinfo != null)
            {
                info.U_ID = userinfo.userid;
                info.M_SenderType = "user";
                info.M_UserType = userinfo.usertype;
                info.M_CompanyName = userinfo.unitname;
                info.M_UserName = userinfo.usertype ? userinfo.linkman : userinfo.realname;
                info.M_Sex = userinfo.sexbool;
                info.M_PHMa = userinfo.telephone;
                info.M_FHM = userinfo.fax;
                info.M_Moblie = userinfo.mobile;
                info.M_Email = userinfo.email;
                info.M_Adress = userinfo.areaname;
                info.Area_ID = userinfo.areaid;
            }
            else
            {
                info.M_SenderType = "guest";
                info.M_CompanyName = XYRequest.GetFormString("companyname");
                info.M_UserName = XYRequest.GetFormString("linkman");
                info.M_PHMa = XYRequest.GetFormString("telephone");
                info.M_Email = XYRequest.GetFormString("email");
            }
            // An Insert result of 0 or more counts as success; either way the box links back to
            // the same URL.
            GotoMsgBoxPage(new Message().Insert(info) >= 0 ? "留言成功，发布者会在会员中心看到您的留言！" : "留言失败！", Request.RawUrl);
        }
        #endregion
    }
}
