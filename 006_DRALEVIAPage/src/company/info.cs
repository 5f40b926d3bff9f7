/*
 * Shows one company's detail page on the first, non-postback load. It reads the "ui" query value
 * and loads that user's row. It then decides whether the viewer may see the link details and fills
 * the SEO title, description and keywords from a "company" template. Each failure calls
 * ShowErrorMsg and returns before the userinfo row is set. InitState reads the base page's
 * logged-in user, not this page's DataRow field of the same name.
 */
using System;
using System.Data;
using System.Web;

using DRALEVIA.Configuration;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Business;

namespace DRALEVIA.Page.company
{
    /// <summary>
    /// 公司详细页面
    /// </summary>
    public class info : ForeBasePage
    {
        #region swap变量

        /// <summary>
        /// The loaded company row; it is left null when the id is empty, not positive, or matches
        /// no record.
        /// </summary>
        protected DataRow userinfo;      //用户数据

        /// <summary>
        /// 是否具有访问该详情的权限
        /// </summary>
        protected bool IsAllowLook;

        #endregion

        #region 页面加载事件
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!IsPostBack)
            {
                //得到请求ID
                string UId = XYRequest.GetQueryString("ui");
                if (UId.Equals(""))
                {
                    ShowErrorMsg("信息不存在或已被删除！");
                    return;
                }

                //获取数据信息
                long _UId = MyConvert.GetInt64(UId);
                // Ids of zero or below, for example "0" or "-5", are rejected before any database
                // query.
                if (_UId <= 0)
                {
                    ShowErrorMsg("信息不存在或已被删除！");
                    return;
                }

                // Only the first row of the result is used.
                DataTable dt = new DRALEVIA.Business.UserInfo().GetDataTable(_UId);
                if (dt == null || dt.Rows.Count <= 0)
                {
                    ShowErrorMsg("信息不存在或已被删除！");
                    return;
                }

                //检验链接权限
                this.InitState(UId);

                //数据初始化
                userinfo = dt.Rows[0];

                //初始化公司
                SEOInfo _CompanySEO = SEO.GetInfoPageSEO("company");
                // With no "company" SEO entry the seo fields are left as they were, and the
                // empty-title fallback below may fill the title.
                if (_CompanySEO != null)
                {
                    //通用替换
                    this.seo.Title = _CompanySEO.Title.Replace("{keyword}", userinfo["UI_Name"].ToString());
                    // "{keyword}" becomes the company name, so the template "{keyword} - Shop"
                    // with the name "Acme" gives "Acme - Shop".
                    this.seo.Description = _CompanySEO.Description.Replace("{keyword}", userinfo["UI_Name"].ToString());
                    this.seo.Keywords = _CompanySEO.Keywords.Replace("{keyword}", userinfo["UI_Name"].ToString());
                    //设置匹配类型
                    if (_CompanySEO.IsMatch)
                    {
                        // When IsMatch is set, "_" and the UT_Type value are appended, turning
                        // "Acme - Shop" into "Acme - Shop_Factory".
                        this.seo.Title = this.seo.Title + "_" + userinfo["UT_Type"];
                        this.seo.Description = this.seo.Description + "_" + userinfo["UT_Type"];
                        this.seo.Keywords = this.seo.Keywords + "_" + userinfo["UT_Type"];
                    }
                }
                //对标题为空的相对处理
                if (this.seo.Title.Equals(""))
                {
                    // Used when the template left the title empty or was missing.
                    this.seo.Title = userinfo["UI_Name"].ToString();
                }
                //替换
                userinfo["UI_Synopsis"] = userinfo["UI_Synopsis"].ToString().Replace("\r\n", "<br />");
            }
        }
        #endregion

        #region 初始化检查权限
        /// <summary>
        /// 初始化检查链接
        /// </summary>
        /// <param name="_UserId"></param>
        private void InitState(string _UserId)
        {
            //得到当前id
            string CurrId = base.userinfo == null ? "" : base.userinfo.userid.ToString();
            // A viewer who is not logged in gets access only if the site setting
            // IsGuestLookLinkInfo is on.
            if (CurrId == "")
            {
                if (webInfo.IsGuestLookLinkInfo)
                {
                    IsAllowLook = true;
                }
                return;
            }
            //如果自己访问自己的店铺，则链接有效
            if (_UserId.Equals(CurrId))
            {
                // The ids are compared as strings, so the owner viewing their own page is always
                // allowed.
                this.IsAllowLook = true;
                return;
            }

            //检查公司链接
            long _CurrId = MyConvert.GetInt64(CurrId);            
            // If the session holds no grade id, the user record is reloaded to find it.
            string GradeId = base.userinfo.gradeid.ToString();
            if (GradeId.Equals(""))
            {
                DRALEVIA.Model.UserInfo _TempUser = new DRALEVIA.Business.UserInfo().GetItem(_CurrId);
                if (_TempUser == null)
                {
                    // With no user record, IsAllowLook stays false.
                    return;
                }
                GradeId = _TempUser.UserGradeId.ToString();
            }
            UserGradePopedomInfo _TmpUserGrade = new UserGradePopedom().GetItem(MyConvert.GetInt32(GradeId));
            if (_TmpUserGrade == null)
            {
                return;
            }
            // The grade's company-link flag decides access for all other logged-in users.
            if (_TmpUserGrade.UGP_IsCompanyLinkMathod)
            {
                this.IsAllowLook = true;
                return;
            }
        }
        #endregion

        #region 显示错误信息
        private void ShowErrorMsg(string message)
        {
            // Adding "" turns a null referrer into an empty string, so the message box gets no
            // return link instead of failing.
            pageinfo.PageError = 1;
            pageinfo.MsgboxText = message;
            pageinfo.MsgboxURL = HttpContext.Current.Request.UrlReferrer + "";
        }
        #endregion
    }
}
