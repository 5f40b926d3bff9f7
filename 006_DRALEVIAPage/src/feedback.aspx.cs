/*
 * Shows the feedback form and saves submitted messages. For a logged-in user, the unit name fills
 * both the author and origin fields for the page. A POST is first checked against the session
 * captcha when captcha is enabled for feedback. AddToBack then validates the required fields,
 * builds a FeedbackInfo, inserts it and reports the outcome through a message-box redirect.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using DRALEVIA.Core;
using DRALEVIA.Configuration;
using DRALEVIA.Business;

namespace DRALEVIA.Page
{
    /// <summary>
    /// 反馈留言页
    /// </summary>
    public class feedback : ForeBasePage
    {
        protected string author = "", origin = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            string vcode = XYRequest.GetFormString("vcode");
            if (DRALEVIA.Business.CheckUser.CheckUserLogin())
            {
                this.author = userinfo.unitname;
                this.origin = userinfo.unitname;
            }
            
            // Only posts are saved. The captcha test ignores case, because both the session "VNum"
            // and the submitted vcode are lower-cased. A mismatch redirects back to the feedback
            // page without saving.
            if (XYRequest.IsPost())
            {
                //验证 验证码cookies
                if (this.webInfo.IsEnabledValidateCode(ValidateCodeItem.UserFeedback)
                    && !Utils.GetSession("VNum").ToLower().Equals(vcode.ToLower()))
                {
                    GotoMsgBoxPage("验证码不正确!", 2, this.config.WebURL 
                        + "feedback." + this.config.Suffix);
                    return;
                }
                this.AddToBack();
            }
        }

        /// <summary>
        /// 添加联系我们信息
        /// </summary>
        private void AddToBack()
        {
            Feedback f = new Feedback();
            DRALEVIA.Model.FeedbackInfo m = new DRALEVIA.Model.FeedbackInfo();
            // Required fields are checked in order, and the first empty one stops processing with
            // a message. The title is only trimmed, while content, name and email have HTML
            // removed first, so input that is only markup counts as empty.
            if (XYRequest.GetFormString("title").Trim() == "")
            {
                GotoMsgBoxPage("主题不能为空！");
                return;
            }
            if (Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia").Trim())=="")
            {
                GotoMsgBoxPage("内容不能为空！");
                return;
            }
            if (Utils.RemoveHTMLForEditor(XYRequest.GetFormString("Name").Trim()) == "")
            {
                GotoMsgBoxPage("姓名不能为空！");
                return;
            }
            if (Utils.RemoveHTMLForEditor(XYRequest.GetFormString("email").Trim()) == "")
            {
                GotoMsgBoxPage("E_Mail不能为空！");
                return;
            }
            m.Telephone = "";
            m.Title = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("title").Trim());
            // Convert.ToInt32 throws on an empty or non-numeric type value.
            m.Type = Convert.ToInt32(XYRequest.GetFormString("type").Trim());
            m.Centent = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia").Trim());
            m.Email = XYRequest.GetFormString("email").Trim();
            m.Name = XYRequest.GetFormString("Name").Trim();
            m.Telephone = XYRequest.GetFormString("telephone").Trim();
            m.Addtime = DateTime.Now.ToString();
            int result = 0;
            result = f.Insert(m);
            // Only a negative Insert result counts as failure; zero or above reports success.
            if (result < 0)
            {
                GotoMsgBoxPage("发布失败！", 2
                    , config.WebURL + "feedback." + config.Suffix);
                return;
            }
            GotoMsgBoxPage("发布成功！", 2,
                config.WebURL + "feedback." + config.Suffix);
            return;
        }
    }
}
