/*
 * Handles the public news contribution form. On every load it prefills the author and origin
 * values from the logged-in user's unit name. On a post it can first check a captcha against the
 * session before AddToBack validates the form, builds a NewsInfo awaiting audit and inserts it.
 * Every posted outcome ends in GotoMsgBoxPage: captcha failures and insert results send the user
 * back to the contributor page, while validation failures use the one-argument call.
 */
using DRALEVIA.Core;

namespace DRALEVIA.Page{
    //投稿
    public class contributor:ForeBasePage
    {
        /// <summary>
        /// Default for the form's author field; it stays empty for visitors who are not logged in.
        /// </summary>
        protected string author = "";
        protected string origin = "";
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // Read up front, but only the captcha comparison on a post uses it.
            string code = XYRequest.GetFormString("vcode");
            if (DRALEVIA.Business.CheckUser.CheckUserLogin())
            {
                author = userinfo.unitname;
                origin = userinfo.unitname;
            }
            if (XYRequest.IsPost())
            {
                if (webInfo.IsEnabledValidateCode(DRALEVIA.Configuration.ValidateCodeItem.News)) //检查是否开启验证码校验
                {
                    // The comparison ignores case on both sides, so "ab3D" in the session matches
                    // "AB3d" typed. When captcha checking is off for News, the post goes straight
                    // to AddToBack.
                    if (Utils.GetSession("VNum").ToLower() != code.ToLower())
                    {
                        GotoMsgBoxPage("验证码不正确!", 2, config.WebURL + "contributor." + config.Suffix);
                    }else
                    {
                        AddToBack();
                    }
                
                }
                else
                {
                    AddToBack();
                }
            }
        }

        private void AddToBack()
        {
            DRALEVIA.Business.News news = new DRALEVIA.Business.News();
            DRALEVIA.Model.NewsInfo newsinfo = new DRALEVIA.Model.NewsInfo();
            
            // The three checks run in this order, and each stops at the first failure with a
            // message page. The content check strips editor HTML first, so a body made only of
            // tags counts as empty.
            if (XYRequest.GetFormString("title").Trim() == "")
            {
                GotoMsgBoxPage("标题不能为空！"); return;
            }
            if (Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia").Trim()) == "")
            {
                GotoMsgBoxPage("内容不能为空！"); return;
            }
            if (XYRequest.GetFormString("hidTypeId") == "")
            {
                GotoMsgBoxPage("请选择栏目！"); return;
            }
            newsinfo.Title = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("title").Trim());
            newsinfo.SubTitle = "";
            newsinfo.Content = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia").Trim());
            newsinfo.TypeIds = Utils.AppendComma(XYRequest.GetFormString("hidTypeId"));
            // Full-width commas become ASCII commas and every space is removed, e.g. "红木， 家具"
            // becomes "红木,家具".
            newsinfo.Keyword = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("newskeyword").Trim()).Replace("，", ",").Replace(" ", "");
            newsinfo.Author = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("author").Trim());
            newsinfo.Origin = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("origin").Trim());
            newsinfo.AreaIds = XYRequest.GetFormString("areaid").Trim();
            newsinfo.TradeIds = "";
            newsinfo.Leadin = "";
            // Only the exact value "1" enables comments; a missing or any other value disables
            // them.
            if (XYRequest.GetFormString("iscomment").Equals("1"))
            {
                newsinfo.IsAllowComment = true;
            }
            else
            {
                newsinfo.IsAllowComment = false;
            }
            newsinfo.Type = DRALEVIA.Model.NewsType.News;
            newsinfo.AddTime = System.DateTime.Now.ToString();
            newsinfo.ClickNumber = 0;
            // Anonymous contributions are stored with contributor -1 instead of a user id.
            if (!DRALEVIA.Business.CheckUser.CheckUserLogin())
            {
                newsinfo.Contributor = -1;
            }
            else
            {
                newsinfo.Contributor = userinfo.userid;
            }

            newsinfo.HeadlineNewsUrl = "";
            newsinfo.PicUrl = "";
            // New contributions wait for audit and start with the top, hot, recommend and slide
            // flags all off.
            newsinfo.State = DRALEVIA.Model.AuditingState.Wait;
            newsinfo.IsTop = false;
            newsinfo.IsHot = false;
            newsinfo.IsCommend = false;
            newsinfo.IsSlide = false;
            newsinfo.HTMLPage = "";
            newsinfo.TopicType = "";

            int o = 0;
            long newsid = 0;
            // Insert returns a status code and passes the new id out through newsid. -2 and -1 are
            // reported as failures, and any other value is reported as success.
            o = news.Insert(newsinfo, out newsid);
            if (o == -2)
            {
                GotoMsgBoxPage("发布失败！", 2, config.WebURL + "contributor." + config.Suffix); return;
            }
            else if (o == -1)
            {
                // A duplicate in the chosen column passes 5 instead of 2 to the message page.
                GotoMsgBoxPage("发布失败,所选栏目下已有雷同新闻！", 5, config.WebURL + "contributor." + config.Suffix); return;
            }
            else
            {
                GotoMsgBoxPage("发布成功！", 2, config.WebURL + "contributor." + config.Suffix); return;
            }
            
        }
       
    }
}
