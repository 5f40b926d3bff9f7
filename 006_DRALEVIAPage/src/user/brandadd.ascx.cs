/*
 * Lets a logged-in member publish a brand entry. OnLoad first checks the member grade's posting
 * quota and redirects away when it is used up. On a post it hands the form to add, and then it
 * sets up the picture uploader. add stores the brand, credits web money, may mark the entry as
 * audited, and passes the new ID back through a ref parameter so the uploader can attach files to
 * it.
 */
using System;
using DRALEVIA.Configuration;
using System.Configuration;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Core;
using DRALEVIA.Page.Upload;

namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 发布品牌信息
    /// </summary>
    public class brandadd : UserBasePage
    {
        private Business.UserInfo userBLL = new Business.UserInfo();
        private UserGradePopedom ugpBLL = new UserGradePopedom();

        private UserGradePopedomInfo ugpinfo = new UserGradePopedomInfo();
        /// <summary>
        /// 页面初始化事件
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "发布品牌信息";
            pageinfo.TabName = "u_Barnd";
            long infoID = 0;
            ugpinfo = ugpBLL.GetItem(userinfo.gradeid);
            // A LimitDate of 0 skips the quota check entirely, so only grades with a day window
            // can be redirected here.
            if (!ugpinfo.LimitDate.Equals(0) && !UserGradePopedom.IsAllowPostInfo("brand", userinfo.userid, userinfo.gradeid))
            {
                GotoMsgBoxPage("您当前的会员等级只容许" + ugpinfo.LimitDate + "天内发布" + UserGradePopedom.GetAllowPostInfoNumberForModule(userinfo.gradeid, "brand") + "条信息", 5,
                    config.WebURL + "user/infoselect." + config.Suffix);
                return;
            }
            if (XYRequest.IsPost())
            {
                add(ref infoID);
            }

            // A grade allowing zero pictures still gets one upload slot: UploadPicNum returning 0
            // yields uFiles = 1.
            int uFiles = UserGradePopedom.UploadPicNum(userinfo.gradeid);
            if (uFiles.Equals(0))
            {
                uFiles = 1;
            }
            // infoID stays 0 on a plain GET, so the uploader is tied to a new brand only after a
            // post.
            UploadManage.Upload(this, DRALEVIA.Model.AttachmentItem.Barnd, uFiles, false, infoID);
        }
        /// <summary>
        /// 添加品牌信息
        /// </summary>
        private void add(ref long infoID)
        {
            long ID = 0;
            Brand brandbll = new Brand();
            BrandInfo barndinfo = new BrandInfo();

            barndinfo.UserID = userinfo.userid;
            // Convert.ToInt64 throws if the supplyid field is not numeric.
            barndinfo.SortID = Convert.ToInt64(XYRequest.GetFormString("supplyid"));
            barndinfo.Title = XYRequest.GetFormString("txtname");
            barndinfo.InfoContent = Core.Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtsm"));

            int i = 0;
            // Insert reports its outcome in i, where 0 or more counts as success below, and the
            // new record's ID through ID.
            i = brandbll.Insert(barndinfo, out ID); //添加并取得信息ID。

            //返还虚拟币
            DRALEVIA.Configuration.WebInfo config = DRALEVIA.Configuration.WebInfo.Instance;
            // The web money credit runs before i is examined.
            if (config.IssueInfoAddWebMoney > 0)
            {
                DRALEVIA.Business.UserFictitiouCount ufcBLL = new Business.UserFictitiouCount();
                ufcBLL.UpdateUserFictitiouCount(userinfo.userid, config.IssueInfoAddWebMoney);
            }

            infoID = ID;
            if (i >= 0)
            {
                // When enabled, an audit row for table u_Barnd with the new ID is stored already
                // approved.
                if (config.InsertInfoAuditingType) //自动审核
                {
                    AuditingInfo auModel = new AuditingInfo();
                    Auditing auBLL = new Auditing();
                    auModel.DescTabName = "u_Barnd";
                    auModel.DescTabID = ID;
                    auModel.A_IsAudited = true;
                    auBLL.Insert(auModel);
                }
                GotoMsgBoxPage("添加成功！", config.WebURL + "user/brandlist." + config.Suffix);
            }
            else
            {
                GotoMsgBoxPage("添加失败！", config.WebURL + "user/brandlist." + config.Suffix);
            }
        }
        
    }
}
