/*
 * Shows and saves the signed-in user's personal details. On a first load it trims the session
 * profile's text fields and queues IndividualLoad with a sex code. On a post, Update copies form
 * fields into Ind, inserts or updates the record, refreshes the session profile on success, and
 * sets a message that redirects back after two seconds. The attachment upload step runs after
 * either path.
 */
using System;

using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Template;

namespace DRALEVIA.Page.person
{

    /// <summary>
    /// 个人信息修改
    /// </summary>
    public class individualinfo : PersonBasePage
    {
        /// <summary>
        /// Filled only by Update from the posted form.
        /// </summary>
        protected IndividualInfo Ind = new IndividualInfo();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "个人信息修改";
            pageinfo.TabName = "u_Individual";
            pageinfo.OnLoadEvents = "";

            long uid = userinfo.userid;

            if (!XYRequest.IsPost())
            {
                Business.Individual bind = new Business.Individual();

                // The client receives "1" when sexbool is true and "2" otherwise.
                string SexOption = "1";

                if (!userinfo.sexbool)
                {
                    SexOption = "2";
                }

                userinfo.realname = userinfo.realname.Trim();
                userinfo.idcode = userinfo.idcode.Trim();
                userinfo.zipcode = userinfo.zipcode.Trim();
                userinfo.telephone = userinfo.telephone.Trim();

                pageinfo.OnLoadEvents = "IndividualLoad('" + SexOption + "');";
            }
            else
            {
                // Update overwrites PageError and MsgboxText in both of its outcomes, so this
                // login link is replaced once Update returns.
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "login." + config.Suffix + "\">请稍等.....！</a>";
                Update();
            }

            Upload.UploadManage.Upload(this, AttachmentItem.Personal, 1, false, uid);
        }
        public void Update()
        {
            Ind.U_ID = userinfo.userid;
            Ind.UI_Name = XYRequest.GetFormString("txtname");
            // Only an "sext" value of exactly "1" sets UI_Sex true; any other value gives false.
            if (XYRequest.GetFormString("sext").ToString() == "1")
            {
                Ind.UI_Sex = true;
            }
            else
            {
                Ind.UI_Sex = false;
            }
            Ind.UI_Address = XYRequest.GetFormString("txtaddress");
            Ind.UI_Code = XYRequest.GetFormString("txtcode");
            // A non-numeric areatypeid, including an empty string, makes Convert.ToInt32 throw
            // FormatException.
            Ind.AreaID = Convert.ToInt32(XYRequest.GetFormString("areatypeid"));
            Ind.Telephone = XYRequest.GetFormString("txtphone");
            Ind.UI_Mobil = XYRequest.GetFormString("txtMobile");
            Ind.UI_Postcode = XYRequest.GetFormString("txtpostcard");
            Ind.UI_Flag = 0;
            Ind.U_Email = XYRequest.GetFormString("email");

            Business.Individual IndC = new Business.Individual();
            int k = 0;

            // The "type" form field chooses the operation: "insert" inserts, and any other value
            // updates.
            if (XYRequest.GetFormString("type").ToString() == "insert")
            {
                k = IndC.Insert(Ind);
            }
            else
            {
                k = IndC.Update(Ind);
            }
            // A positive return counts as success. Zero or less shows the failure text with the
            // same two-second refresh.
            if (k > 0)
            {
                UpdateSessionUserInfo();
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "person/individualinfo." + config.Suffix + "\">修改成功，2秒钟自动跳转如果没有跳转请点此处！</a>";
                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "person/individualinfo." + config.Suffix + "\"> ";
            }
            else
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "person/individualinfo." + config.Suffix + "\">修改失败，2秒钟自动跳转如果没有跳转请点此处！</a>";
                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "person/individualinfo." + config.Suffix + "\">  ";
            }
        }
    }
}
