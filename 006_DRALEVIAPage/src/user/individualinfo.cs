/*
 * Lets a signed-in member view and edit personal details. A GET loads the registration name and
 * the stored details into public strings for the template. When the area's ID and name lists have
 * at least three levels, it also sets an OnLoadEvents script call that preselects sex and the
 * three area levels. A POST goes to Update, which copies the form into Ind, inserts or updates it,
 * and sets a message that returns to this page after two seconds. Without a login it sets an error
 * and an immediate refresh to the login page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
namespace DRALEVIA.Page.user
{
   public class individualinfo : BasePage
    {
        /// <summary>
        /// On GET, Ind holds the loaded record. On POST it is the new instance from this
        /// initializer, and Update fills it from the form.
        /// </summary>
        protected DRALEVIA.Model.IndividualInfo Ind = new IndividualInfo();
        public string name = "";
        public string sex = "";
        public string phone = "";
        public string mobil = "";
        public string address="";
        public string code="";
        public string postcode="";
        public string ui_name = "";
        // 登录会员的编号：CheckUser 核对过 Cookie 中的 UserId 与 PassWord，未登录时为空
        private string loginuserid = CheckUser.CheckUserLogin() ? Utils.GetCookie("UserId") : "";
        public individualinfo()
        {
            pageinfo.PageTitle = "个人信息修改";
            pageinfo.TabName = "u_Individual";
            pageinfo.OnLoadEvents = "";
             if (loginuserid!="")
             {
                 if (!XYRequest.IsPost())
                 {
                     DRALEVIA.Model.UserRegInfo UserReg = new DRALEVIA.Model.UserRegInfo();
                     DRALEVIA.Business.UserReg US = new DRALEVIA.Business.UserReg();
                     UserReg = US.GetItem(Convert.ToInt64(loginuserid));
                     if (UserReg != null)
                     {
                         pageinfo.UserName = UserReg.U_Name;
                     }
                     DRALEVIA.Business.Individual I = new DRALEVIA.Business.Individual();
                     long U_ID = Convert.ToInt64(loginuserid);
                     Ind = I.GetItem(U_ID);
                     if (Ind != null)
                     {
                         name = Ind.UI_Name;
                         // The template receives sex as "1" for true and "2" for false. Update
                         // maps only "1" back to true.
                         if (Ind.UI_Sex)
                         {
                             sex = "1";
                         }
                         else
                         {
                             sex = "2";
                         }
                         phone = Ind.UI_LinkTelephone;
                         address = Ind.UI_Address;
                         code = Ind.UI_Code;
                         postcode = Ind.UI_Postcode;
                         mobil = Ind.UI_Mobil;
                         DRALEVIA.Business.Area AC = new DRALEVIA.Business.Area();
                         DRALEVIA.Model.AreaInfo Ary = new DRALEVIA.Model.AreaInfo();
                         Ary = AC.GetItem(Ind.AreaID);
                         if (Ary != null && Ary.FullID != null && Ary.FullName != null)
                         {
                             // FullID and FullName are parallel comma lists along the area path.
                             // For example, FullID "1,12,123" and FullName "A,B,C" with sex "1"
                             // produce IndividualLoad('1','1','A','12','B','123','C'). Shorter
                             // lists leave OnLoadEvents empty.
                             string[] x = Ary.FullID.Split(',');
                             string[] y = Ary.FullName.Split(',');

                             if (x.Length >= 3 && y.Length >= 3)
                             {
                                 pageinfo.OnLoadEvents = "IndividualLoad('" + sex + "','" + x[0] + "','" + y[0] + "','" + x[1] + "','" + y[1] + "','" + x[2] + "','" + y[2] + "');";
                             }
                         }
                     }
                 }
                 else
                 {
                     Update();
                 }
             }
            else
             {
                 pageinfo.PageError = 1;
                 pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "login." + config.Suffix + "\">您还没有登录！！</a>";
                 pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"0; url="+config.WebURL+"login." + config.Suffix + "\"> ";
             }
        }
        public void Update()
        {
            // The key comes from loginuserid, not from the form, so the record is tied to the
            // signed-in member.
            Ind.U_ID = Convert.ToInt64(loginuserid);
            Ind.UI_Name = XYRequest.GetFormString("txtname");
            if (XYRequest.GetFormString("sext").ToString() == "1")
            {
                Ind.UI_Sex = true;
            }
            else
            {
                Ind.UI_Sex = false;
            }
            Ind.UI_Address = XYRequest.GetFormString("txtaddress");
            Ind.UI_Code=XYRequest.GetFormString("txtcode");
            // Convert.ToInt32 throws on a non-numeric areatypeid, and nothing in this class
            // catches it.
            Ind.AreaID = Convert.ToInt32(XYRequest.GetFormString("areatypeid"));
            Ind.UI_LinkTelephone = XYRequest.GetFormString("txtphone");
            Ind.UI_Mobil = XYRequest.GetFormString("txtMobile");
            Ind.UI_Postcode = XYRequest.GetFormString("txtpostcard");
            Ind.UI_Flag = 0;
            DRALEVIA.Business.Individual I = new DRALEVIA.Business.Individual();
            int I_ID = 0;
            // The form's type field chooses the operation: "insert" adds a record and any other
            // value updates. In either case a result above 0 counts as success.
            if (XYRequest.GetFormString("type").ToString() == "insert")
            {
               I_ID=I.Insert(Ind);
            }
            else
            {
                I_ID = I.Update(Ind);
            }
            // Both outcomes set PageError, a message and a two-second refresh back to this page.
            // Only the text differs.
            if (I_ID > 0)
            {
               pageinfo.PageError = 1;
               pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/individualinfo." + config.Suffix + "\">修改成功，2秒钟自动跳转如果没有跳转请点此处！</a>";
               pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/individualinfo." + config.Suffix + "\"> ";
            }
            else
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/individualinfo." + config.Suffix + "\">修改失败，2秒钟自动跳转如果没有跳转请点此处！</a>";
                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/individualinfo." + config.Suffix + "\"> ";
            }
        }
    }
}
