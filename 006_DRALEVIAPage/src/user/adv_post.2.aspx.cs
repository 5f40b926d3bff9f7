/*
 * Lets a signed-in user edit one of their own supply, demand ("machining"), investment or service
 * records, picked by the ename and info_ID query values. A GET loads the record, checks that it
 * belongs to the current user, and copies its fields into public strings for the page template,
 * along with a script call that sets up the end-date controls. A POST reloads the same record,
 * overlays it with form values through SetInfoValueByQuery, saves it and resets its auditing
 * state. Both paths then hand the matching attachment area to UploadManage. Only after that does a
 * successful save redirect to the success page.
 */
using System;
using System.Data;
using System.Web;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Label;
using DRALEVIA.Model;
using DRALEVIA.Page.Upload;
using DRALEVIA.Template;

namespace DRALEVIA.Page.user
{
    public class adv_post : UserBasePage
    {
        /// <summary>
        /// Template-facing state. The string fields below are filled only on a GET and are echoed
        /// into the edit form, so on a POST they keep their empty defaults.
        /// </summary>
        protected DRALEVIA.Model.UserInfo eu = new DRALEVIA.Model.UserInfo();
        protected DRALEVIA.Model.InviteBusinessmanInfo ei = new DRALEVIA.Model.InviteBusinessmanInfo();
        protected DRALEVIA.Model.UserRegInfo ur = new DRALEVIA.Model.UserRegInfo();
        public string title = "";
        public string content = "";
        public string ptname = "";
        public string homepage = "";
        public String edate = "";
        public string bdate = "";
        public string showtype = "";
        public string showdate = "";
        public string filedinnerhtml = "";
        public string price = "";
        public string unit = "";
        public string smallnum = "";
        public string sumnum = "";
        public string beginname = "";
        public string txtproductdescription = "";
        public string txtsupport = "";
        public string txtdemand = "";
        public string txtUR = "";
        public string ispayment = "";
        public string provincelist = "";
        public string typeid = "";
        public int flag = 0;
        public string companyprotype = "0";
        protected string area = "";
        public ModuleInfo module;
        public DRALEVIA.Configuration.InfoType Infotype;
        /// <summary>信息已修改：图片保存后显示“更新成功”</summary>
        private bool updated;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Default for the info-type selector. On a GET it is overwritten by the stored
            // record's InfoType.
            flag = XYRequest.GetInt("flag", 0);
            string ename = XYRequest.GetQueryString("ename");
            long info_ID = MyConvert.GetInt64(XYRequest.GetQueryString("info_ID"));
            // A missing or non-positive id, or an empty module name, sends the user back to the
            // referring page with a failure message.
            if (info_ID <= 0 || ename.Equals(""))
            {
                PageError();
            }
            module = moduleConfig.GetItem(ename);
            // Attachment area for the upload step. The module checks below may replace it, and
            // Supply is used when none of them match.
            AttachmentItem Site = AttachmentItem.Supply;
            if (XYRequest.IsPost())
            {
                //修改供应
                if (module.EName.Equals("offer") || module.PEName.Equals("offer"))
                {
                    pageinfo.TabName = "i_Supply";
                    Site = AttachmentItem.Supply;
                    UpdateSupplyInfo(info_ID, ename);
                }
                //修改求购
                if (module.EName.Equals("machining") || module.PEName.Equals("machining"))
                {
                    pageinfo.TabName = "i_Demand";
                    Site = AttachmentItem.Demand;
                    UpdateMachiningInfo(info_ID, ename);
                }
                //修改招商
                if (module.EName.Equals("investment") || module.PEName.Equals("investment"))
                {
                    pageinfo.TabName = "i_InviteBusinessmaninfo";
                    Site = AttachmentItem.InviteBusinessman;
                    UpdateInvestmentInfo(info_ID, ename);
                }
                //修改服务
                if (module.EName.Equals("service") || module.PEName.Equals("service"))
                {
                    pageinfo.TabName = "i_ServiceInfo";
                    Site = AttachmentItem.ServiceInfo;
                    UpdateServiceInfo(info_ID, ename);
                }
                // Set on every POST, whichever update ran and whether or not it succeeded.
                pageinfo.PageError = 1;
            }
            else
            {
                if (module.EName.Equals("offer") || module.PEName.Equals("offer"))
                {
                    Site = AttachmentItem.Supply;
                    pageinfo.TabName = "i_Supply";
                    SupplyInfo suplyInfo = new SupplyInfo();
                    Business.Supply Bisupply = new Business.Supply();
                    suplyInfo = Bisupply.GetItem(info_ID);

                    // Ownership check: a record that is missing or belongs to another user ends in
                    // the failure message box.
                    if (suplyInfo == null || suplyInfo.UserID != userinfo.userid)
                    {
                        PageError();
                    }

                    this.ptname = suplyInfo.Title.ToString();
                    this.content = suplyInfo.InfoContent.ToString();
                    this.price = suplyInfo.Price.ToString();
                    this.unit = suplyInfo.Unit.ToString();
                    this.smallnum = suplyInfo.LeastNum.ToString();
                    this.sumnum = suplyInfo.CountNum.ToString();
                    this.ispayment = suplyInfo.IsPayMent.ToString();
                    this.title = suplyInfo.Title.ToString();
                    this.companyprotype = suplyInfo.CompanyProductTypeId.ToString();
                    filedinnerhtml = "";
                    this.typeid = suplyInfo.SortID.ToString();
                    flag = suplyInfo.InfoType;
                    // Passes the stored end date and validity period in days to the client-side
                    // InitEndDate function. This lets the date controls show the current values,
                    // for example InitEndDate('<short date>',30).
                    pageinfo.OnLoadEvents = "InitEndDate('" + suplyInfo.EndTime.ToShortDateString() + "'," + suplyInfo.UseFulDate + ")";
                }

                if (module.EName.Equals("machining") || module.PEName.Equals("machining"))
                {
                    Site = AttachmentItem.Demand;
                    pageinfo.TabName = "i_Demand";
                    Business.Demand Bidemand = new Business.Demand();
                    DRALEVIA.Model.DemandInfo demandInfo = new DRALEVIA.Model.DemandInfo();
                    demandInfo = Bidemand.GetItem(info_ID);

                    if (demandInfo == null || demandInfo.UserID != userinfo.userid)
                    {
                        PageError();
                    }

                    this.ptname = demandInfo.Title.ToString();
                    this.content = demandInfo.InfoContent;
                    this.price = demandInfo.Price.ToString();
                    this.unit = demandInfo.Unit.ToString();
                    smallnum = demandInfo.LeastNum.ToString();
                    this.sumnum = demandInfo.CountNum.ToString();
                    this.ispayment = demandInfo.IsPayMent.ToString();
                    this.title = demandInfo.Title.ToString();
                    this.filedinnerhtml = "";
                    typeid = demandInfo.SortID.ToString();
                    flag = demandInfo.InfoType;
                    pageinfo.OnLoadEvents = "InitEndDate('" + demandInfo.EndTime.ToShortDateString() + "'," + demandInfo.UseFulDate + ")";
                }
                //招商
                if (module.EName.Equals("investment") || module.PEName.Equals("investment"))
                {
                    Site = AttachmentItem.InviteBusinessman;
                    pageinfo.TabName = "i_InviteBusinessmaninfo";
                    ei = new Business.InviteBusinessmanInfo().GetItem(info_ID);

                    if (ei == null || ei.UserID != userinfo.userid)
                    {
                        PageError();
                    }

                    this.ptname = ei.Title.ToString();
                    this.content = ei.InfoContent;
                    this.beginname = ei.QuondamProduct.ToString();
                    this.txtsupport = ei.Support.ToString();
                    this.txtdemand = ei.Demand.ToString();
                    txtUR = ei.URL.ToString();
                    this.provincelist = ei.A_Area;
                    this.title = ei.Title.ToString();
                    this.filedinnerhtml = "";
                    this.area = ei.A_Area;
                    // A stored area of "全国" (nationwide) is shown as an empty area field, while
                    // provincelist still carries the raw value. UpdateInvestmentInfo writes "全国"
                    // back when the rbcity radio is chosen.
                    if ("全国" == this.area)
                    {
                        this.area = "";
                    }
                    this.typeid = ei.SortID.ToString();
                    flag = ei.InfoType;
                    // SortName and A_Area are JavaScript-encoded because they are placed inside
                    // single-quoted script string arguments. The other values are ids, dates and
                    // numbers.
                    pageinfo.OnLoadEvents = "getsurrogateproductname('" + ei.SortID.ToString() + "','" + HttpUtility.JavaScriptStringEncode(ei.SortName.ToString()) + "','" + ei.EndTime.ToShortDateString() + "'," + ei.UseFulDate + ",'" + ei.InfoType + "','" + HttpUtility.JavaScriptStringEncode(ei.A_Area) + "');";
                    pageinfo.OnLoadEvents += "pageInit();";

                }
                //服务
                if (module.EName.Equals("service") || module.PEName.Equals("service"))
                {
                    Site = AttachmentItem.ServiceInfo;
                    pageinfo.TabName = "i_ServiceInfo";
                    ServiecInfo serviceInfo = new ServiecInfo();
                    serviceInfo = new Business.ServiceInfo().GetItem(info_ID);

                    if (serviceInfo == null || serviceInfo.UserID != userinfo.userid)
                    {
                        PageError();
                    }

                    this.ptname = serviceInfo.Title.ToString();
                    this.content = serviceInfo.InfoContent;
                    this.title = serviceInfo.Title.ToString();
                    this.filedinnerhtml = "";
                    this.typeid = serviceInfo.SortID.ToString();
                    flag = serviceInfo.InfoType;
                    pageinfo.OnLoadEvents = "InitEndDate('" + serviceInfo.EndTime.ToShortDateString() + "'," + serviceInfo.UseFulDate + ")";

                }

                if (module != null)
                {
                    // Looks for the module item whose ID equals the flag query value. The record
                    // title is then wrapped in that item's prefix and postfix, and its InfoType is
                    // exposed through Infotype.
                    foreach (ModuleItemInfo item in module.Item)
                    {
                        if (XYRequest.GetQueryInt("flag", 0) == item.ID)
                        {
                            title = item.Prefix + title + item.Postfix;
                            Infotype = item.InfoType;
                        }
                    }
                }

                int id = new Business.Server().GetCurrentServerID();
                DRALEVIA.Business.Server ss = new DRALEVIA.Business.Server();
                ss.GetItem(id);
            }

            //显示图片上传数
            int picnum = Business.UserGradePopedom.UploadPicNum(userinfo.gradeid);
            // 供求信息默认至少要上传一张图片
            if (picnum.Equals(0))
            {
                picnum = 1;
            }
            // Runs on both GET and POST. Because the success redirect comes after this call,
            // attachments submitted with the form are processed before the "update succeeded"
            // message is shown.
            UploadManage.Upload(this, Site, picnum, true, info_ID);
            if (updated)
            {
                GotoMsgBoxPage("更新成功！", "" + config.WebURL + "user/dis_post_step_2." + config.Suffix + "?type=editsuccess");
            }
        }

        /// <summary>
        ///  从当前请求体中获取info信息
        /// </summary>
        private void SetInfoValueByQuery(BaseInfo info)
        {
            // 只能修改自己的信息
            if (info == null || info.UserID != userinfo.userid)
            {
                PageError();
            }
            if (XYRequest.GetFormString("hidTypeId") != "")
            {
                info.SortID = Convert.ToInt64(XYRequest.GetFormString("hidTypeId"));
            }
            if (XYRequest.GetFormString("dralevia") != "")
            {
                // The editor's HTML passes through Utils.RemoveHTMLForEditor before it is stored.
                info.InfoContent = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
            }
            if (XYRequest.GetFormString("items") != "")
            {
                info.InfoType = Convert.ToInt32(XYRequest.GetFormString("items"));
            }
            info.Title = XYRequest.GetFormString("infotitle");

            // With config.DateType the period is extended relative to the stored end time. For
            // example, a stored end of day D with rad=30 gives D+30 and UseFulDate=30, and an
            // empty rad leaves both unchanged. Otherwise the EndDate form value becomes the end
            // time and UseFulDate is set to 0.
            if (config.DateType)
            {
                if (!XYRequest.GetFormString("rad").Equals(""))
                {
                    info.EndTime = info.EndTime.AddDays(MyConvert.GetInt32(XYRequest.GetFormString("rad")));
                    info.UseFulDate = MyConvert.GetInt32(XYRequest.GetFormString("rad"));
                }
            }
            else
            {
                info.EndTime = MyConvert.GetDateTime(XYRequest.GetFormString("EndDate"));
                info.UseFulDate = 0;
            }
        }

        /// <summary>
        /// 修改供应
        /// </summary>
        public void UpdateSupplyInfo(long infoId, string moduleName)
        {
            DRALEVIA.Business.Supply Bisupply = new Business.Supply();
            DRALEVIA.Model.SupplyInfo info = Bisupply.GetItem(infoId);
            SetInfoValueByQuery(info);
            info.IsPayMent = false; //不支持担保类型了，以为兼容原数据只能设置为False
            if (XYRequest.GetFormString("txtsprice") != "")
            {
                info.Price = MyConvert.GetDecimal(XYRequest.GetFormString("txtsprice"));
            }
            else
            {
                info.Price = 0;
            }
            info.Unit = XYRequest.GetFormString("txtsunit");
            if (XYRequest.GetFormString("txtssmallnum") != "")
            {
                info.LeastNum = MyConvert.GetInt32(XYRequest.GetFormString("txtssmallnum"));
            }
            if (XYRequest.GetFormString("txtscountnum") != "")
            {
                info.CountNum = MyConvert.GetInt32(XYRequest.GetFormString("txtscountnum"));
            }
            // An upt value of "0" keeps the stored company product type, and any other value
            // replaces it.
            if (XYRequest.GetFormString("upt") != "0")
            {
                info.CompanyProductTypeId = MyConvert.GetInt32(XYRequest.GetFormString("upt"));
            }

            // A result of zero or more counts as success. The auditing state becomes None
            // (awaiting review) when webInfo.EditInfoAuditingType is set, and Pass otherwise.
            long i = Bisupply.Update(info);
            if (i >= 0)
            {
                if (webInfo.EditInfoAuditingType)
                {
                    new Auditing().UpdatesAuditing(infoId, "i_Supply", AuditingState.None);
                }
                else
                {
                    new Auditing().UpdatesAuditing(infoId, "i_Supply", AuditingState.Pass);
                }
                updated = true;
            }
            else
            {
                // On failure a zero-second meta refresh to the editdefeate page is appended, and
                // updated stays false, so no success redirect follows.
                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"0; url=" + config.WebURL + "user/dis_post_step_2." + config.Suffix + "?type=editdefeate\">";
            }
        }

        /// <summary>
        /// 修改招商
        /// </summary>
        public void UpdateInvestmentInfo(long infoId, string moduleName)
        {
            DRALEVIA.Model.InviteBusinessmanInfo _info = new DRALEVIA.Model.InviteBusinessmanInfo();
            _info = new Business.InviteBusinessmanInfo().GetItem(infoId);
            SetInfoValueByQuery(_info);
            if (XYRequest.GetFormString("rbcity") == "全国")
            {
                _info.A_Area = "全国";
            }
            else
            {
                // Any rbcity value other than "全国" takes the area from the city field.
                _info.A_Area = XYRequest.GetFormString("city");
            }
            _info.QuondamProduct = XYRequest.GetFormString("txtbrand");
            _info.Support = XYRequest.GetFormString("txtsupport");
            _info.Demand = XYRequest.GetFormString("txtdemand");
            _info.URL = XYRequest.GetFormString("pageurl");
            long i = 0;
            i = new Business.InviteBusinessmanInfo().Update(_info);
            if (i >= 0)
            {
                if (webInfo.EditInfoAuditingType)
                {
                    new Auditing().UpdatesAuditing(infoId, "i_InviteBusinessmanInfo", AuditingState.None);
                }
                else
                {
                    new Auditing().UpdatesAuditing(infoId, "i_InviteBusinessmanInfo", AuditingState.Pass);
                }
                updated = true;
            }
            else
            {
                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"0; url=" + config.WebURL + "user/dis_post_step_2." + config.Suffix + "?type=editdefeate\">";
            }
        }

        /// <summary>
        /// 修改求购
        /// </summary>
        public void UpdateMachiningInfo(long infoId, string moduleName)
        {
            DRALEVIA.Business.Demand Bidemand = new Business.Demand();
            DRALEVIA.Model.DemandInfo info = Bidemand.GetItem(infoId);
            SetInfoValueByQuery(info);
            if (XYRequest.GetFormString("txtcprice") != "")
            {
                info.Price = MyConvert.GetDecimal(XYRequest.GetFormString("txtcprice"));
            }
            else
            {
                info.Price = 0;
            }
            info.Unit = XYRequest.GetFormString("txtcunit");
            if (XYRequest.GetFormString("txtcsmallnum") != "")
            {
                info.LeastNum = Convert.ToInt32(XYRequest.GetFormString("txtcsmallnum"));
            }
            if (XYRequest.GetFormString("txtccountnum") != "")
            {
                info.CountNum = Convert.ToInt32(XYRequest.GetFormString("txtccountnum"));
            }
            long i = Bidemand.Update(info);
            if (i >= 0)
            {
                if (webInfo.EditInfoAuditingType)
                {
                    new Auditing().UpdatesAuditing(infoId, "i_Demand", AuditingState.None);
                }
                else
                {
                    new Auditing().UpdatesAuditing(infoId, "i_Demand", AuditingState.Pass);
                }
                updated = true;
            }
            else
            {
                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"0; url=" + config.WebURL + "user/dis_post_step_2." + config.Suffix + "?type=editdefeate\">";
            }
        }

        /// <summary>
        /// 修改服务
        /// </summary>
        public void UpdateServiceInfo(long infoId, string moduleName)
        {
            ServiecInfo serviceInfo = new Business.ServiceInfo().GetItem(infoId);
            SetInfoValueByQuery(serviceInfo);
            int i = new Business.ServiceInfo().Update(serviceInfo);
            if (i >= 0)
            {
                if (webInfo.EditInfoAuditingType)
                {
                    new Auditing().UpdatesAuditing(infoId, "i_ServiceInfo", AuditingState.None);
                }
                else
                {
                    new Auditing().UpdatesAuditing(infoId, "i_ServiceInfo", AuditingState.Pass);
                }
                updated = true;
            }
            else
            {
                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"0; url=" + config.WebURL + "user/dis_post_step_2." + config.Suffix + "?type=editdefeate\">";
            }
        }

        /// <summary>
        /// 替换字符
        /// </summary>
        private string ReplaceComma(string strAt_ID)
        {
            strAt_ID = strAt_ID.Replace(",,", ",");
            if (strAt_ID.StartsWith(","))
            {
                strAt_ID = strAt_ID.Substring(1);
                return strAt_ID;
            }
            if (strAt_ID.EndsWith(","))
            {
                strAt_ID = strAt_ID.Substring(0,strAt_ID.Length - 1);
                return strAt_ID;
            }
            return strAt_ID;

        }

        private void PageError()
        {
            // Appending "" turns a null UrlReferrer into an empty string, so the message box
            // always receives a string target.
            string referceUrl = HttpContext.Current.Request.UrlReferrer + "";
            GotoMsgBoxPage("更新失败，信息不存在或已被删除！", referceUrl);
        }
    }
}
