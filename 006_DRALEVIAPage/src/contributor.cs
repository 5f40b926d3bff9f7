/*
 * Handles a news contribution form. A logged-in user's unit name pre-fills the author and origin
 * values. On a post, the verification code is checked before AddToBack validates the form, builds
 * an unaudited article record and inserts it. Each outcome ends in a GotoMsgBoxPage call, and most
 * of them point back to the contributor page built from config.WebURL and config.Suffix. Anonymous
 * submissions are accepted and stored with contributor -1.
 */
using System;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Model;
using DRALEVIA.Core;
using DRALEVIA.Page;
using DRALEVIA.Template;

namespace DRALEVIA.Page
{
    //投稿类 继承公共文件
    public class contributor : ForeBasePage
    {
        /// <summary>
        /// Pre-fill values for the form. They stay empty for visitors who are not logged in, and
        /// the pre-fill runs on GET and post alike.
        /// </summary>
        protected string author = "";
        protected string origin = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            string vcode = XYRequest.GetFormString("vcode");

            //判断用户是否登陆了，如果有用户登陆并自动显示作者与来源

            if (CheckUser.CheckUserLogin())
            {
               
                author = userinfo.unitname;
                origin = userinfo.unitname;
             
            }


            if (XYRequest.IsPost())
            {
                // The code is only compared when the site enables validation for news
                // contributions, and the comparison ignores case, so "AbC" matches a session value
                // "abc". When validation is off, every post goes straight to AddToBack.
                if (webInfo.IsEnabledValidateCode(ValidateCodeItem.资讯投稿) && Utils.GetSession("VNum").ToLower() != vcode.ToLower())
                {

                    GotoMsgBoxPage("验证码不正确!", 2, config.WebURL + "contributor." + config.Suffix);
                    return;
                }
                else
                {
                    AddToBack();
                }
            }
        }
        /// <summary>
        ///    新闻发布到后台
        /// </summary>
        private void AddToBack()
        {
            News bll = new News();
            NewsInfo model = new NewsInfo();

            // Validation stops at the first failure: an empty title, content that
            // RemoveHTMLForEditor reduces to an empty string, or no selected category. Each one
            // shows a message and returns without inserting anything.
            if (XYRequest.GetFormString("title").Trim() == "")
            {
                GotoMsgBoxPage("标题不能为空！");
                return;
            }
            if (Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia").Trim()) == "")
            {
                GotoMsgBoxPage("内容不能为空！");
                return;
            }
            if (XYRequest.GetFormString("hidTypeId") == "")
            {
                GotoMsgBoxPage("请选择栏目！");
                return;
            }


            // The stored author and origin come from the submitted form fields, not from the
            // pre-filled members, so a user can change them before posting.
            model.Title = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("title").Trim());//标题

            model.SubTitle = "";//副标题

            model.Content = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia").Trim());//内容
            model.TypeIds = Utils.AppendComma(XYRequest.GetFormString("hidTypeId"));
            // Full-width commas become ASCII commas and every space is removed, so the plain-text
            // input "a， b c" is stored as "a,bc".
            model.Keyword = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("newskeyword").Trim()).Replace("，", ",").Replace(" ", "");
            model.Author = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("author").Trim());
            model.Origin = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("origin").Trim());
            model.Leadin = "";//导读
            // Only the exact value "1" allows comments; any other value turns them off.
            if (XYRequest.GetFormString("iscomment").Equals("1"))
            {

                model.IsAllowComment = true;
            }
            else
            {
                model.IsAllowComment = false;

            }
            model.Type = NewsType.文章;
            // AddTime is stored as text, formatted by DateTime.ToString in the server's current
            // culture.
            model.AddTime = DateTime.Now.ToString();
            //添加时间
            model.ClickNumber = 0;
            // Login is checked again here rather than reusing the result from OnLoad. An anonymous
            // post is stored with contributor -1, a logged-in one with the user's id.
            if (!CheckUser.CheckUserLogin())
            {

                model.Contributor =-1;
            }
            else
            {
               
                model.Contributor =userinfo.userid;
            }
            model.HeadlineNewsUrl = "";
            model.PicUrl = "";
            // New contributions start in the unaudited state with the top, hot, recommended and
            // slide flags all off.
            model.State = AuditingState.未审;
            model.IsTop = false;
            model.IsHot = false;
            model.IsCommend = false;
            model.IsSlide = false;
            model.HTMLPage = "";
            model.TopicType = "";


            int i = 0;
            long infoId = 0;

            // Insert returns a status code and passes the new id out through infoId, which is not
            // used afterwards. A result of -2 is shown as a plain failure, -1 as a duplicate
            // article in the chosen category, and any other value as success.
            i = bll.Insert(model, out infoId);

            if (i == -2)
            {

                GotoMsgBoxPage("发布失败！", 2, config.WebURL + "contributor." + config.Suffix);
            }
            else if (i == -1)
            {

                GotoMsgBoxPage("发布失败,所选栏目下已有雷同新闻！", 2, config.WebURL + "contributor." + config.Suffix);
            }
            else
            {

                GotoMsgBoxPage("发布成功！", 2, config.WebURL + "contributor." + config.Suffix);
            }
        }
    }
}
