/*
 * Shows and saves the extra profile of the signed-in user: registration area, address, business
 * mode, capital, founding year, staff size, company name, a short intro and a list of up to 24
 * products. A first request loads the stored record and its mode table, and splits the user's
 * comma-separated product string into the fields pt to pt23 for the form. It also queues a client
 * call that receives the user's mode and employee total. A posted request goes to psersoninf,
 * which merges the form values into the stored record and saves it through the business UserInfo.
 * On success it refreshes the session copy and the completeness percentage, may mark an existing
 * audit entry as passed, and redirects; on failure it sets an error message.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;
using DRALEVIA.Template;
using DRALEVIA.Model;
using DRALEVIA.Business;
using System.Data;


namespace DRALEVIA.Page.user
{
    public partial class edituserinfomore : UserBasePage
    {
        /// <summary>
        /// Business-layer object shared by both paths: the first request loads the stored record
        /// through GetItem, and psersoninf saves the edited model through Update.
        /// </summary>
        protected DRALEVIA.Business.UserInfo ui = new DRALEVIA.Business.UserInfo();
        /// <summary>
        /// Model the page renders. It starts as an empty instance and is replaced only when GetItem
        /// finds a record, so the view never sees null here.
        /// </summary>
        protected DRALEVIA.Model.UserInfo eui = new DRALEVIA.Model.UserInfo();
        public string fh = "";
        /// <summary>
        /// pt to pt23 hold the first 24 comma-separated entries of userinfo.supplypro, one per form
        /// field. Their names match the posted fields pt to pt23 that psersoninf reads back. An
        /// entry that is missing leaves its field at "".
        /// </summary>
        public string pt = "", pt1 = "", pt2 = "", pt3 = "", pt4 = "", pt5 = "", pt6 = "", pt7 = "";
        public string pt8 = "", pt9 = "", pt10 = "", pt11 = "", pt12 = "", pt13 = "", pt14 = "", pt15 = "";
        public string pt16 = "", pt17 = "", pt18 = "", pt19 = "", pt20 = "", pt21 = "", pt22 = "", pt23 = "";
      
        public string AreaID = "";//营业执照地区
        public DataTable modelist = new DataTable();//经营模式表

        /// <summary>
        /// On a first request this fills the display fields and queues the client init call. On a
        /// post it only calls psersoninf. base.OnLoad runs first, before anything here touches
        /// pageinfo or userinfo.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.BarFlag = "3";
            pageinfo.PageTitle ="完善个人信息";
            // Decides between the display path and the save path. pageinfo.BarFlag and PageTitle
            // are set for both.
            if (!XYRequest.IsPost())
            {
                // The mode table is loaded only on the display path. On a post, modelist stays the
                // empty table from its initializer.
                modelist = new Mode().GetDataTable();
                // The form shows the stored profile (capital, founding year, intro ... are not in userinfo).
                eui = ui.GetItem(userinfo.userid) ?? eui;
                
                // When supplypro is empty, no split happens and every pt field keeps its initial
                // "". A non-empty string splits into at least one element, so reading ssi[0] below
                // is within range.
                if (userinfo.supplypro!="")
                {
                    string[] ssi= userinfo.supplypro.Split(',');

                    // The body reads fixed indexes 0 to 23, not i, so each pass writes the same
                    // values. The outcome equals a single pass, and for N entries the block runs N
                    // times.
                    for (int i = 0; i < ssi.Length; i++)
                    {
                       
                        // Element 0 is always in range here. An empty first entry, as in ",b",
                        // gives pt = "" while pt1 still becomes "b".
                        if (ssi[0] != null && ssi[0].ToString() != "")
                        {
                            this.pt = ssi[0].ToString();

                        }
                        else
                        {
                            this.pt = "";

                        }
                        // Each guard "N > ssi.Length-1" tests whether index N is past the end. For
                        // supplypro "a,b" (Length 2), 1 > 1 is false so pt1 = "b", while 2 > 1 is
                        // true so pt2 to pt23 become "". An empty entry that is in range, as the
                        // middle one in "a,,c", fails the inner check and leaves its field
                        // unchanged (initially ""). Entries past index 23 are never read.
                        if (1 > ssi.Length-1)
                        {
                            this.pt1 = "";
                        }
                        else if (ssi[1] != null&&ssi[1].ToString()!="")
                        {
                            this.pt1 = ssi[1].ToString();
                        }
                        if (2 > ssi.Length-1)
                        {
                            this.pt2 = "";
                        }
                        else  if (ssi[2] != null&&ssi[2].ToString()!="")
                        {
                            this.pt2 = ssi[2].ToString();
                        }
                        if (3 > ssi.Length-1)
                        {
                            this.pt3 = "";
                        }
                        else  if (ssi[3] != null&&ssi[3].ToString()!="")
                        {
                            this.pt3 = ssi[3].ToString();
                        }
                        if (4 > ssi.Length-1)
                        {
                            this.pt4 = "";
                        }
                        else  if (ssi[4] != null&&ssi[4].ToString()!="")
                        {
                            this.pt4 = ssi[4].ToString();
                        }
                        if (5 > ssi.Length-1)
                        {
                            this.pt5 = "";
                        }
                        else  if (ssi[5] != null&&ssi[5].ToString()!="")
                        {
                            this.pt5 = ssi[5].ToString();
                        }
                        if (6 > ssi.Length-1)
                        {
                            this.pt6 = "";
                        }

                        else  if (ssi[6] != null&&ssi[6].ToString()!="")
                        {
                            this.pt6 = ssi[6].ToString();
                        }
                        if (7 > ssi.Length-1)
                        {
                            this.pt7 = "";
                        }
                        else  if (ssi[7] != null&&ssi[7].ToString()!="")
                        {
                            this.pt7 = ssi[7].ToString();
                        }

                        if (8 > ssi.Length-1)
                        {
                            this.pt8 = "";
                        }
                        else  if (ssi[8] != null&&ssi[8].ToString()!="")
                        {
                            this.pt8 =ssi[8].ToString();
                        }
                        if (9 > ssi.Length-1 )
                        {
                            this.pt9 = "";
                        }
                        else  if (ssi[9] != null&&ssi[9].ToString()!="")
                        {
                            this.pt9 = ssi[9].ToString();
                        }
                        if (10 > ssi.Length-1)
                        {
                            this.pt10 = "";
                        }
                        else  if (ssi[10] != null&&ssi[10].ToString()!="")
                        {
                            this.pt10 = ssi[10].ToString();
                        }
                        if (11 > ssi.Length-1)
                        {
                            this.pt11  = "";
                        }
                        else  if (ssi[11] != null&&ssi[11].ToString()!="")
                        {
                            this.pt11 = ssi[11].ToString();
                        }
                        if (12 > ssi.Length-1)
                        {
                            this.pt12 = "";
                        }
                        else  if (ssi[12] != null&&ssi[12].ToString()!="")
                        {
                            this.pt12 = ssi[12].ToString();
                        }
                        if (13 > ssi.Length-1)
                        {
                            this.pt13  = "";
                        }
                        else  if (ssi[13] != null&&ssi[13].ToString()!="")
                        {
                            this.pt13 = ssi[13].ToString();
                        }
                        if (14 > ssi.Length-1)
                        {
                            this.pt14 = "";
                        }
                        else if (ssi[14] != null&&ssi[14].ToString()!="")
                        {
                            this.pt14 =ssi[14].ToString();
                        }
                        if (15 > ssi.Length-1)
                        {
                            this.pt15 = "";
                        }
                        else  if (ssi[15] != null&&ssi[15].ToString()!="")
                        {
                            this.pt15 =ssi[15].ToString();
                        }
                        if (16 > ssi.Length-1)
                        {
                            this.pt16  = "";
                        }
                        else if (ssi[16] != null&&ssi[16].ToString()!="")
                        {
                            this.pt16 = ssi[16].ToString();
                        }
                        if (17 > ssi.Length-1)
                        {
                            this.pt17 = "";
                        }
                        else  if (ssi[17] != null&&ssi[17].ToString()!="")
                        {
                            this.pt17 = ssi[17].ToString();
                        }
                        if (18 > ssi.Length-1)
                        {
                            this.pt18 = "";
                        }
                        else  if (ssi[18] != null&&ssi[18].ToString()!="")
                        {
                            this.pt18 = ssi[18].ToString();
                        }
                        if (19 > ssi.Length-1)
                        {
                            this.pt19 = "";
                        }
                        else  if (ssi[19] != null&&ssi[19].ToString()!="")
                        {
                            this.pt19 = ssi[19].ToString();
                        }
                        if (20 > ssi.Length-1)
                        {
                            this.pt20 = "";
                        }
                        else if (ssi[20] != null&&ssi[20].ToString()!="")
                        {
                            this.pt20 = ssi[20].ToString();
                        }
                        if (21 > ssi.Length-1)
                        {
                            this.pt21 = "";
                        }
                        else  if (ssi[21] != null&&ssi[21].ToString()!="")
                        {
                            this.pt21 =  ssi[21].ToString();
                        }
                        if (22 > ssi.Length-1)
                        {
                            this.pt22 = "";
                        }
                        else   if (ssi[22] != null&&ssi[22].ToString()!="")
                        {
                            this.pt22 = ssi[22].ToString();
                        }
                        if (23 > ssi.Length-1)
                        {
                            this.pt23 = "";
                        }
                        else  if (ssi[23] != null&&ssi[23].ToString()!="")
                        {
                            this.pt23 =  ssi[23].ToString();
                        }
                    }

                }
                pageinfo.OnLoadEvents = "InitUserMoreInfo('" + JsArg(userinfo.mode) + "','" + JsArg(userinfo.employeetotal) + "')";
            }
            else
            {
                // Every post goes to psersoninf with the session user's id, so the record edited
                // is always the signed-in user's own.
                psersoninf(userinfo.userid);
            }
        }
        /// <summary>
        /// Turns any value into text fit for a JavaScript string literal. A null gives "" and other
        /// values use ToString() before encoding.
        /// </summary>
        private static string JsArg(object value)
        {
            string text = value == null ? "" : value.ToString();
            return HttpUtility.JavaScriptStringEncode(text).Replace("\\\"", "\\u0022");
        }

        /// <summary>
        /// Builds the updated model by starting from the stored record and overlaying form fields.
        /// Most text fields change only when their posted value is non-empty, so a blank input
        /// keeps the stored value. It then saves, and it either redirects to the user index or sets
        /// an error message with a link back to the personal info page.
        /// </summary>
        private void psersoninf(long userId)
        {
            DRALEVIA.Model.UserInfo pui = new DRALEVIA.Model.UserInfo();
            DRALEVIA.Business.UserInfo cui = new DRALEVIA.Business.UserInfo();

            // Replaces the fresh instance from the line above with the stored record, so fields
            // absent from the form keep their saved values in the update.
            pui = cui.GetItem(userId);
           //获取前台表单值
            if (XYRequest.GetFormString("areatypeid") != "")
            { pui.RegAreaId = Convert.ToInt32(XYRequest.GetFormString("areatypeid")); }
            
            
            if (XYRequest.GetFormString("address") != "")
            {pui.BusinessAddress = XYRequest.GetFormString("address"); }
            
            if (XYRequest.GetFormString("modetype") != "")
            {pui.Mode = XYRequest.GetFormString("modetype"); }
            
            // Capital changes only for non-empty text that parses as a decimal. For example,
            // "50.5" sets 50.5, while "abc" leaves the stored capital as it was.
            if (XYRequest.GetFormString("money") != "")
            {
                decimal money;
                if (decimal.TryParse(XYRequest.GetFormString("money"), out money))
                { pui.RegisteredCapital = money; }
            }
           
            // The year is assigned only when the form value is a whole number; otherwise the
            // stored year is kept.
            int regYear;
            if (int.TryParse(XYRequest.GetFormString("companynian"), out regYear))
            { pui.RegYear = regYear; }
            // Unlike the fields around them, MoneyType and EmployeeTotal are always assigned. An
            // empty posted value clears the stored one.
            pui.MoneyType = XYRequest.GetFormString("moneytype");
            pui.EmployeeTotal = XYRequest.GetFormString("employeetotal");

            if (XYRequest.GetFormString("companyname") != "")
            { pui.Name = XYRequest.GetFormString("companyname"); }
            
            // The intro is stored HTML-encoded. For example, "<b>x</b>" is saved as
            // "&lt;b&gt;x&lt;/b&gt;", and a blank intro keeps the stored text.
            if (XYRequest.GetFormString("lbjianjie") != "")
            {pui.Synopsis = System.Web.HttpUtility.HtmlEncode(XYRequest.GetFormString("lbjianjie")); }
           
            // MainProduct is built in steps. Each later non-empty ptN rebuilds the whole string
            // from pt through ptN joined by commas, so the highest non-empty index sets the
            // length. For example, pt="a", pt1="", pt2="c" gives "a,,c", and pt="" with pt1="b"
            // gives ",b". If every pt field is empty, the stored MainProduct is kept.
            if (XYRequest.GetFormString("pt") != "")
            { pui.MainProduct = XYRequest.GetFormString("pt"); }
            if (XYRequest.GetFormString("pt1") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1");
            if (XYRequest.GetFormString("pt2") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2");
            if (XYRequest.GetFormString("pt3") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3");
            if (XYRequest.GetFormString("pt4") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4");
            if (XYRequest.GetFormString("pt5") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5");
            if (XYRequest.GetFormString("pt6") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6");
            if (XYRequest.GetFormString("pt7") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7");
            if (XYRequest.GetFormString("pt8") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8");
            if (XYRequest.GetFormString("pt9") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9");
            if (XYRequest.GetFormString("pt10") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10");
            if (XYRequest.GetFormString("pt11") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11");
            if (XYRequest.GetFormString("pt12") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12");
            if (XYRequest.GetFormString("pt13") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13");
            if (XYRequest.GetFormString("pt14") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13") + "," + XYRequest.GetFormString("pt14");
            if (XYRequest.GetFormString("pt15") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13") + "," + XYRequest.GetFormString("pt14") + "," + XYRequest.GetFormString("pt15");
            if (XYRequest.GetFormString("pt16") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13") + "," + XYRequest.GetFormString("pt14") + "," + XYRequest.GetFormString("pt15") + "," + XYRequest.GetFormString("pt16");
            if (XYRequest.GetFormString("pt17") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13") + "," + XYRequest.GetFormString("pt14") + "," + XYRequest.GetFormString("pt15") + "," + XYRequest.GetFormString("pt16") + "," + XYRequest.GetFormString("pt17");
            if (XYRequest.GetFormString("pt18") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13") + "," + XYRequest.GetFormString("pt14") + "," + XYRequest.GetFormString("pt15") + "," + XYRequest.GetFormString("pt16") + "," + XYRequest.GetFormString("pt17") + "," + XYRequest.GetFormString("pt18");

            if (XYRequest.GetFormString("pt19") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13") + "," + XYRequest.GetFormString("pt14") + "," + XYRequest.GetFormString("pt15") + "," + XYRequest.GetFormString("pt16") + "," + XYRequest.GetFormString("pt17") + "," + XYRequest.GetFormString("pt18") + "," + XYRequest.GetFormString("pt19");
            if (XYRequest.GetFormString("pt20") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13") + "," + XYRequest.GetFormString("pt14") + "," + XYRequest.GetFormString("pt15") + "," + XYRequest.GetFormString("pt16") + "," + XYRequest.GetFormString("pt17") + "," + XYRequest.GetFormString("pt18") + "," + XYRequest.GetFormString("pt19") + "," + XYRequest.GetFormString("pt20");
            if (XYRequest.GetFormString("pt21") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13") + "," + XYRequest.GetFormString("pt14") + "," + XYRequest.GetFormString("pt15") + "," + XYRequest.GetFormString("pt16") + "," + XYRequest.GetFormString("pt17") + "," + XYRequest.GetFormString("pt18") + "," + XYRequest.GetFormString("pt19") + "," + XYRequest.GetFormString("pt20") + "," + XYRequest.GetFormString("pt21");
            if (XYRequest.GetFormString("pt22") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13") + "," + XYRequest.GetFormString("pt14") + "," + XYRequest.GetFormString("pt15") + "," + XYRequest.GetFormString("pt16") + "," + XYRequest.GetFormString("pt17") + "," + XYRequest.GetFormString("pt18") + "," + XYRequest.GetFormString("pt19") + "," + XYRequest.GetFormString("pt20") + "," + XYRequest.GetFormString("pt21") + "," + XYRequest.GetFormString("pt22");
            if (XYRequest.GetFormString("pt23") != "")
                pui.MainProduct = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13") + "," + XYRequest.GetFormString("pt14") + "," + XYRequest.GetFormString("pt15") + "," + XYRequest.GetFormString("pt16") + "," + XYRequest.GetFormString("pt17") + "," + XYRequest.GetFormString("pt18") + "," + XYRequest.GetFormString("pt19") + "," + XYRequest.GetFormString("pt20") + "," + XYRequest.GetFormString("pt21") + "," + XYRequest.GetFormString("pt22") + "," + XYRequest.GetFormString("pt23");

           // Saves through the shared ui object, not through cui, which was used only to read. A
           // result of 0 or more counts as success below.
           int reint = ui.Update(pui);//更新企业信息
           int reperf;
           // Success path. The session copy of the user is refreshed before the completeness
           // percentage is recomputed, so later reads of userinfo see the saved values.
           if (reint >= 0)
           {
               UpdateSessionUserInfo();
               // Recomputes the profile-completeness value for this user. A return of 0 is treated
               // as a signed-out state below.
               reperf = new UserReg().UpdateUserPerfectPercent(userId);
               if (reperf == 0)
                {
                    // When the percentage update returns 0, the page shows a message linking to
                    // login instead of redirecting. It is built from config.WebURL plus "login."
                    // plus config.Suffix.
                    pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "login." + config.Suffix + "\">您还没有登录！！</a>"; 
                }
                else
                {
                    // The audit-entry check below runs only when webInfo.UserRegisterAuditingType
                    // is false. Otherwise the code goes straight to the success redirect.
                    if (!webInfo.UserRegisterAuditingType)
                    {
                        // Looks up the audit rows for this user's entry in pl_Auditing, matching
                        // table name u_User and the numeric user id.
                        DataTable tempUserdt = Core.Function.GetDataTable(" where DescTabName='u_User' and DescTabID=" + userId + "", "", "pl_Auditing");
                        if (tempUserdt.Rows.Count > 0)
                        {
                            // Only the first row is checked. When its A_IsAudited reads "true" in
                            // any case, the entry is set to the passed state; no row, or any other
                            // value, changes nothing.
                            if (tempUserdt.Rows[0]["A_IsAudited"].ToString().ToLower() == "true" )
                            {

                                new Auditing().UpdatesAuditing(userId, "u_User", AuditingState.已通过);
                            }


                        }
                    }

                    // Shows the success message and then sends the user to user/index under the
                    // configured site URL and suffix. This is reached whether or not the audit
                    // step ran.
                    GotoMsgBoxPage("资料完善成功！", config.WebURL + "user/index." + config.Suffix);
                }
           }
           else
           {
               // Failure path when Update returns a negative value. The page is flagged with
               // PageError 1, and the message box links back to user/personalinfo instead of
               // redirecting.
               this.pageinfo.PageError = 1;
               pageinfo.MsgboxText = "填写资料错误！";
               pageinfo.MsgboxURL = "" + config.WebURL + "user/personalinfo." + config.Suffix + "";
               
           }
        }
    }
}
