/*
 * Adds a product category for the signed-in user, or renames one. Users without the
 * iscompanyprotype flag are sent to a message box. A nonzero id in the query string selects edit
 * mode: the category is loaded, checked to belong to the current user, and its name is exposed
 * through the name field. On a post, an empty name is rejected; otherwise the owner and name are
 * set on the record, and Update or Insert is chosen by id. Outcomes are reported by setting
 * PageError, MsgboxText and MsgboxURL on pageinfo instead of redirecting, and success also adds a
 * two-second meta refresh.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Configuration;
using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Core;

namespace DRALEVIA.Page.user
{
    public class companyproducttypeadd : UserBasePage
    {

        #region
        private string ptname="";
        public string name = "";
        private int id;
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "添加/修改分类";
            pageinfo.OnLoadEvents = "businessinfo();";
            if (!this.userinfo.iscompanyprotype)
            {
                GotoMsgBoxPage("此功能对高级用户开放，如有疑问请联系管理员！", 3, "" + config.WebURL + "user/index." + config.Suffix + "");
            }

            UserProductType producttype = new UserProductType();
            UserProductTypeInfo info=new UserProductTypeInfo ();
           
           
            ptname=XYRequest.GetFormString("name");
            // An id of 0 selects the add path; any other value selects editing that category.
            id = MyConvert.GetInt32(XYRequest.GetQueryString("id"));

            if (id != 0)
            {
                info = producttype.GetItem(id);
                // A category that is missing or owned by another user stops the request here,
                // before the post branch, so it is never updated.
                if (info == null || info.UserId != this.userinfo.userid)
                {
                    this.pageinfo.PageError = 1;
                    this.pageinfo.MsgboxText = "添加/修改失败，该分类不存在或无权修改！";
                    this.pageinfo.MsgboxURL = "" + config.WebURL + "user/companyproducttype." + config.Suffix + "";
                    return;
                }
                // The stored name is exposed through the public name field so the form can show
                // the current value.
                name = info.Ptname;
            }
            if(XYRequest.IsPost ())
            {
                if(ptname.Equals (""))
                {
                    this.pageinfo.PageError = 1;
                    this.pageinfo.MsgboxText = "添加/修改失败，分类名称不能为空！";
                    this.pageinfo.MsgboxURL = "" + config.WebURL + "user/companyproducttype."+ config.Suffix +"";
                    return;
                }
                // UserId is taken from the session on both paths; on the add path info is the
                // fresh object created above.
                info.UserId=this.userinfo.userid ;
                info.Ptname=ptname;
                int result=0 ;
                if (id !=0)
                {
                   result=producttype.Update (info);
                }
                else
                {
                    result=producttype.Insert(info);
                }

                // Any result of 0 or more counts as success, and a negative result is reported
                // with the duplicate-name message.
                if (result >= 0)
                {
                    this.pageinfo.PageError = 1;
                    this.pageinfo.MsgboxText = "添加/修改成功！\n 系统会在2秒后自动跳转到指定页面！";
                    // Meta is appended to, not replaced, and the refresh target is the same
                    // category list used by MsgboxURL.
                    this.pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/companyproducttype." + config.Suffix + "\"> ";
                    this.pageinfo.MsgboxURL = "" + config.WebURL + "user/companyproducttype." + config.Suffix + "";
                }
                else
                {
                    this.pageinfo.PageError = 1;
                    this.pageinfo.MsgboxText = "添加失败！分类名称不能重复";
                    this.pageinfo.MsgboxURL = "" + config.WebURL + "user/companyproducttype." + config.Suffix + "";
                }

            }
        }
    }
}
