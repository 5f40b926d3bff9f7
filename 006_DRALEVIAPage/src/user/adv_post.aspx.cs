/*
 * Lets a member edit one of their own postings of four kinds: offer, machining, investment or
 * service. The kind is chosen by whether the module found for the "ename" query value, or its
 * parent (PEName), has that name. A non-post request loads the record and checks that the member
 * owns it. It then copies the values into public string fields for the template and sets the
 * client start-up script. A post calls the matching Update method. That method reloads the record
 * and applies the shared fields through SetInfoValueByQuery, then the kind-specific form fields.
 * It saves the record, sets its audit state from a site setting and sends the member to
 * dis_post_step_2. Both paths end by registering the picture uploader for the posting.
 */
namespace DRALEVIA.Page.user
{
    using System;
    using System.Web;
    using System.Data;
    using DRALEVIA.Template;
    using DRALEVIA.Model;
    using DRALEVIA.Business;
    using DRALEVIA.Configuration;
    using DRALEVIA.Page.Upload;
    using DRALEVIA.Core;

    public class adv_post : UserBasePage
    {
        protected UserInfo eu = new UserInfo();
        /// <summary>
        /// Holds the investment record loaded on a non-post request so the template can read its
        /// fields directly.
        /// </summary>
        protected DRALEVIA.Model.InviteBusinessmanInfo ei = new DRALEVIA.Model.InviteBusinessmanInfo();
        protected UserRegInfo ur = new UserRegInfo();
        public string title = "";
        public string content = "";
        public string ptname = "";
        public string homepage = "";
        public string edate = "";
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
        /// <summary>
        /// Holds the string form of the boolean IsPayMent, "True" or "False".
        /// </summary>
        public string ispayment = "";
        public string provincelist = "";
        public int flag;
        public ModuleInfo module;
        public InfoType Infotype;
        public string typeid = "";
        //所在地区
        protected string area = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Read with a default of 0. The module-item matching further down reads the "flag"
            // query value again instead of using this field.
            flag = XYRequest.GetInt("flag", 0);

            string ename = XYRequest.GetQueryString("ename");

            long infoId = MyConvert.GetInt64(XYRequest.GetQueryString("info_ID"));
            // An id above zero and a module name are both required. Otherwise PageError shows the
            // "not found or deleted" message pointing back at the referring page.
            if (infoId <= 0 || ename.Equals(""))
                this.PageError();

            module = moduleConfig.GetItem(ename);

            // Only the non-post branch changes this per kind. On a post it stays 供应信息 for the
            // uploader call at the end, whatever the module.
            AttachmentItem ai = AttachmentItem.供应信息;

            //提交后处理
            if (XYRequest.IsPost())
            {
                // These four checks are separate ifs, not else-ifs. Each sets TabName to the table
                // of its kind, which the Update methods also pass to the audit step.
                if (module.EName.Equals("offer") || module.PEName.Equals("offer"))
                {
                    pageinfo.TabName = "i_Supply";
                    this.UpdateSupplyInfo(infoId, ename);
                }
                if (module.EName.Equals("machining") || module.PEName.Equals("machining"))
                {
                    pageinfo.TabName = "i_Demand";
                    this.UpdateMachiningInfo(infoId, ename);
                }
                if (module.EName.Equals("investment") || module.PEName.Equals("investment"))
                {
                    pageinfo.TabName = "i_InviteBusinessmaninfo";
                    this.UpdateInvestmentInfo(infoId, ename);
                }
                if (module.EName.Equals("service") || module.PEName.Equals("service"))
                {
                    pageinfo.TabName = "i_ServiceInfo";
                    this.UpdateServiceInfo(infoId, ename);
                }
                // Set on every post after the Update calls, whichever branch ran.
                pageinfo.PageError = 1;
            }
            //加载信息数据
            else
            {
                if (module.EName.Equals("offer") || module.PEName.Equals("offer"))
                {
                    ai = AttachmentItem.供应信息;
                    pageinfo.TabName = "i_Supply";
                    var model = new SupplyInfo();
                    var infoDAL = new Supply();
                    model = infoDAL.GetItem(infoId);
                    // A missing record or one owned by another user goes to PageError.
                    if (model == null || model.UserID != userinfo.userid)
                    {
                        this.PageError();
                    }
                    this.ptname = model.Title;
                    this.content = model.InfoContent;
                    
                    this.price = model.Price.ToString();
                    this.unit = model.Unit;
                    this.smallnum = model.LeastNum.ToString();
                    this.sumnum = model.CountNum.ToString();
                    this.ispayment = model.IsPayMent.ToString();
                    title = model.Title;
                    filedinnerhtml = "";
                    string attachid = "";

                    var dal = new Attachment();
                    // Builds a comma-separated list of the ids of the picture attachments whose
                    // At_Index is not 1. Rows (7, index 1), (8, index 2) and (9, index 3) give
                    // ",8,9", and dropping the first character leaves "8,9".
                    var at = dal.GetDataTable(infoId, AttachmentItem.供应信息, UploadFileType.图片附件);

                    for (int ia = 0; ia < at.Rows.Count; ia++)
                    {
                        if (Convert.ToInt32(at.Rows[ia]["At_Index"].ToString()) != 1)
                        {
                            attachid += "," + at.Rows[ia]["At_ID"].ToString();
                        }
                    }
                    if (attachid.Length > 0)
                    {
                        attachid = attachid.Substring(1);
                    }
                    typeid = model.SortID.ToString();
                    // The client start-up script receives the end date in short form and the
                    // number of valid days (UseFulDate).
                    pageinfo.OnLoadEvents = "InitEndDate('" + model.EndTime.ToShortDateString() + "'," + model.UseFulDate + ")";
                }

                if (module.EName.Equals("machining") || module.PEName.Equals("machining"))
                {
                    ai = AttachmentItem.采购信息;
                    pageinfo.TabName = "i_Demand";
                    var modle = new Demand();
                    var model = new DemandInfo();
                    model = modle.GetItem(infoId);
                    if (model == null || model.UserID != userinfo.userid)
                    {
                        this.PageError();
                    }
                    this.ptname = model.Title;
                    // Each double quote in the content is escaped with a backslash so it can sit
                    // inside a script string; for example a"b becomes a\"b.
                    this.content = model.InfoContent.Replace("\"", "\\\"");
                  
                    this.price = model.Price.ToString();
                    this.unit = model.Unit;
                    this.smallnum = model.LeastNum.ToString();
                    this.sumnum = model.CountNum.ToString();
                    this.ispayment = model.IsPayMent.ToString();
                    title = model.Title;
                    filedinnerhtml = "";
                    string attachid = "";

                    var dal = new Attachment();
                    var at = dal.GetDataTable(infoId, AttachmentItem.采购信息, UploadFileType.图片附件);

                    for (int ia = 0; ia < at.Rows.Count; ia++)
                    {
                        if (Convert.ToInt32(at.Rows[ia]["At_Index"].ToString()) != 1)
                        {
                            attachid += "," + at.Rows[ia]["At_ID"].ToString();
                        }
                    }
                    if (attachid.Length > 0)
                    {
                        attachid = attachid.Substring(1);
                    }
                    typeid = model.SortID.ToString();
                    pageinfo.OnLoadEvents = "InitEndDate('" + model.EndTime.ToShortDateString() + "'," + model.UseFulDate + ")";
                }

                if (module.EName.Equals("investment") || module.PEName.Equals("investment"))
                {
                    ai = AttachmentItem.招商信息;
                    pageinfo.TabName = "i_InviteBusinessmaninfo";
                    ei = new DRALEVIA.Business.InviteBusinessmanInfo().GetItem(infoId);
                    if (ei == null || ei.UserID != userinfo.userid)
                    {
                        this.PageError();
                    }
                    this.ptname = ei.Title;
                    // In this branch each double quote in the content is replaced by a single
                    // backslash character.
                    this.content = ei.InfoContent.Replace("\"", "\\");


                    beginname = ei.QuondamProduct;
                    txtsupport = ei.Support;
                    txtdemand = ei.Demand;
                    txtUR = ei.URL;

                    provincelist = ei.A_Area;
                    title = ei.Title;
                    filedinnerhtml = "";

                    area = ei.A_Area;
                    // Clears area for the whole-country value so only a specific region is passed
                    // on through area.
                    if ("全国" == area)
                    {
                        area = "";
                    }
                    typeid = ei.SortID.ToString();
                    // The script passes the sort id and name, end date, valid days, info type and
                    // the region, which is JavaScript-encoded because it sits inside quotes.
                    // pageInit() is appended so it runs after it.
                    pageinfo.OnLoadEvents = "getsurrogateproductname('" + ei.SortID + "','" + ei.SortName + "','" + ei.EndTime.ToShortDateString() + "'," + ei.UseFulDate + ",'" + ei.InfoType + "','" + HttpUtility.JavaScriptStringEncode(ei.A_Area) + "');";
                    pageinfo.OnLoadEvents += "pageInit();";
                }

                if (module.EName.Equals("service") || module.PEName.Equals("service"))
                {
                    ai = AttachmentItem.服务信息;
                    pageinfo.TabName = "i_ServiceInfo";
                    var model = new ServiecInfo();
                    var infoDAL = new ServiceInfo();
                    model = infoDAL.GetItem(infoId);
                    if (model == null || model.UserID != userinfo.userid)
                    {
                        this.PageError();
                    }
                    this.ptname = model.Title;
                    this.content = model.InfoContent.Replace("\"", "\\");
                    title = model.Title;
                    filedinnerhtml = "";
                    string attachid = "";
                    var dal = new Attachment();
                    var at = dal.GetDataTable(infoId, AttachmentItem.服务信息, UploadFileType.图片附件);
                    for (int ia = 0; ia < at.Rows.Count; ia++)
                    {
                        if (Convert.ToInt32(at.Rows[ia]["At_Index"].ToString()) != 1)
                        {
                            attachid += "," + at.Rows[ia]["At_ID"].ToString();
                        }
                    }
                    if (attachid.Length > 0)
                    {
                        attachid = attachid.Substring(1);
                    }
                    typeid = model.SortID.ToString();
                    pageinfo.OnLoadEvents = "InitEndDate('" + model.EndTime.ToShortDateString() + "'," + model.UseFulDate + ")";

                }

                // The module item whose ID equals the "flag" query value wraps the title in its
                // Prefix and Postfix and sets Infotype. For example prefix "[New] " with title
                // "Steel" gives "[New] Steel".
                if (module != null)
                {
                    foreach (ModuleItemInfo mii in module.Item)
                    {
                        if (XYRequest.GetQueryInt("flag",0) == mii.ID)
                        {
                            title = mii.Prefix + title + mii.Postfix;
                            Infotype = mii.InfoType;
                        }
                    }
                }

                int serverId = new Server().GetCurrentServerID();
                var server = new Server();
                server.GetItem(serverId);
            }

            // The member's grade sets how many pictures may be uploaded, and a grade value of 0 is
            // raised to 1.
            int maxNum = UserGradePopedom.UploadPicNum(userinfo.gradeid);
            if (maxNum == 0)
            {
                maxNum = 1;
            }
            // Runs on both post and non-post requests, tied to the posting id and the attachment
            // kind held in ai.
            UploadManage.Upload(this, ai, maxNum, true, infoId);
        }

        //通过内容里的查询字符串设值
        private void SetInfoValueByQuery(BaseInfo info)
        {
            // 只能修改自己的信息
            if (info == null || info.UserID != userinfo.userid)
            {
                // Every Update method runs this ownership check before any form value is applied.
                this.PageError();
            }
            // Sort id, content and info type are changed only when their form fields are
            // non-empty. The title is always overwritten, even with an empty string.
            if (XYRequest.GetFormString("hidTypeId") != "")
            {
                info.SortID = Convert.ToInt64(XYRequest.GetFormString("hidTypeId"));
            }

            if (XYRequest.GetFormString("dralevia") != "")
            {
                // The editor field "dralevia" is passed through RemoveHTMLForEditor before it is
                // stored as the content.
                info.InfoContent = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
            }
            if (XYRequest.GetFormString("items") != "")
            {
                info.InfoType = Convert.ToInt32(XYRequest.GetFormString("items"));
            }

            info.Title = XYRequest.GetFormString("infotitle");

            //信息有效期
            if (this.config.DateType)   //按天数算
            {
                if (XYRequest.GetFormString("rad") != "")
                {
                    // In day mode the stored end time is pushed forward by "rad" days from its
                    // current value. For example an end time 10 days away plus rad 30 becomes 40
                    // days away, and UseFulDate stores the 30.
                    info.EndTime = info.EndTime.AddDays(MyConvert.GetInt32(XYRequest.GetFormString("rad")));
                    info.UseFulDate = MyConvert.GetInt32(XYRequest.GetFormString("rad"));
                }
            }
            else  //按具体时间算
            {
                // In date mode the end time comes straight from the EndDate field, and UseFulDate
                // 0 records that no day count applies.
                info.EndTime = MyConvert.GetDateTime(XYRequest.GetFormString("EndDate"));
                info.UseFulDate = 0;
            }

        }

        /// <summary>
        /// Reloads the supply record and applies the shared fields and the supply fields. An Update
        /// result of zero or more counts as success and leads to the editsuccess page. Any negative
        /// result adds a meta refresh to the editdefeate page.
        /// </summary>
        public void UpdateSupplyInfo(long infoId, string moduleName)
        {
            var supplyDAL = new Supply();
            var supplyModel = supplyDAL.GetItem(infoId);

            SetInfoValueByQuery(supplyModel);

            // Every edit through this page sets IsPayMent back to false.
            supplyModel.IsPayMent = false;
            //售价
            if (XYRequest.GetFormString("txtsprice") != "")
            {
                // An empty price field sets the price to 0. The unit is always overwritten, while
                // the two quantities keep their old values when their fields are empty.
                supplyModel.Price = MyConvert.GetDecimal(XYRequest.GetFormString("txtsprice"));
            }
            else
            {
                supplyModel.Price = 0;
            }

            //计量单位  
            supplyModel.Unit = XYRequest.GetFormString("txtsunit");

            //最小订量
            if (XYRequest.GetFormString("txtssmallnum") != "")
            {
                supplyModel.LeastNum = MyConvert.GetInt32(XYRequest.GetFormString("txtssmallnum"));
            }

            //共计数量
            if (XYRequest.GetFormString("txtscountnum") != "")
            {
                supplyModel.CountNum = MyConvert.GetInt32(XYRequest.GetFormString("txtscountnum"));
            }

            long userid = supplyDAL.Update(supplyModel);
            if (userid >= 0)
            {
                // When EditInfoAuditingType is set, the edited posting is marked 通过审核; otherwise
                // it goes back to 等待. The table name matches the one used for TabName.
                if (this.webInfo.EditInfoAuditingType)
                {
                    Auditing ac = new Auditing();
                    ac.UpdatesAuditing(infoId, "i_Supply", AuditingState.通过审核);
                }
                else
                {
                    Auditing ac = new Auditing();
                    ac.UpdatesAuditing(infoId, "i_Supply", AuditingState.等待);
                }
                this.GotoMsgBoxPage("更新成功！", config.WebURL + "user/dis_post_step_2." + this.config.Suffix + "?type=editsuccess");
            }
            else
            {
                // A zero-second meta refresh sends the browser to the failure page once the page
                // renders.
                pageinfo.Meta += "<meta http-equiv=refresh content=\"0; url=" + this.config.WebURL + "user/dis_post_step_2." + this.config.Suffix + "?type=editdefeate\">";
            }
        }

        /// <summary>
        /// Same save and audit flow as the supply edit, for the i_InviteBusinessmanInfo table.
        /// </summary>
        public void UpdateInvestmentInfo(long infoId, string moduleName)
        {
            var Bmodel = new DRALEVIA.Model.InviteBusinessmanInfo();
            Bmodel = new DRALEVIA.Business.InviteBusinessmanInfo().GetItem(infoId);

            this.SetInfoValueByQuery(Bmodel);

            // Choosing 全国 stores that value as the region; any other choice stores the "city"
            // field as it is, even when it is empty.
            if (XYRequest.GetFormString("rbcity") == "全国")
            {
                Bmodel.A_Area = "全国";
            }
            else
            {
                Bmodel.A_Area = XYRequest.GetFormString("city");
            }

            // Brand, support, demand and URL are always overwritten from their form fields,
            // including with empty strings.
            Bmodel.QuondamProduct = XYRequest.GetFormString("txtbrand");
            Bmodel.Support = XYRequest.GetFormString("txtsupport");
            Bmodel.Demand = XYRequest.GetFormString("txtdemand");
            Bmodel.URL = XYRequest.GetFormString("pageurl");
            long userid = 0;
            userid = new DRALEVIA.Business.InviteBusinessmanInfo().Update(Bmodel);
            if (userid >= 0)
            {
                if (this.webInfo.EditInfoAuditingType)
                {
                    Auditing ac = new Auditing();
                    ac.UpdatesAuditing(infoId, "i_InviteBusinessmanInfo", AuditingState.通过审核);
                }
                else
                {
                    Auditing ac = new Auditing();
                    ac.UpdatesAuditing(infoId, "i_InviteBusinessmanInfo", AuditingState.等待);
                }
                this.GotoMsgBoxPage("更新成功！", config.WebURL + "user/dis_post_step_2." + this.config.Suffix + "?type=editsuccess");
            }
            else
            {
                pageinfo.Meta += "<meta http-equiv=refresh content=\"0; url=" + this.config.WebURL + "user/dis_post_step_2." + this.config.Suffix + "?type=editdefeate\">";
            }


        }

        /// <summary>
        /// Same flow as the supply edit for purchase postings, except that IsPayMent is left as
        /// stored.
        /// </summary>
        public void UpdateMachiningInfo(long infoId, string moduleName)
        {
            var demandDAL = new Demand();
            var demandModel = demandDAL.GetItem(infoId);
            SetInfoValueByQuery(demandModel);

            //采购价
            if (XYRequest.GetFormString("txtcprice") != "")
            {
                demandModel.Price = MyConvert.GetDecimal(XYRequest.GetFormString("txtcprice"));
            }
            else
            {
                demandModel.Price = 0;
            }
            //计量单位
            demandModel.Unit = XYRequest.GetFormString("txtcunit");

            //最小订量
            if (XYRequest.GetFormString("txtcsmallnum") != "")
            {
                // Both quantities use Convert.ToInt32 instead of MyConvert and change only when
                // their field is non-empty.
                demandModel.LeastNum = Convert.ToInt32(XYRequest.GetFormString("txtcsmallnum"));
            }

            //共计数量
            if (XYRequest.GetFormString("txtccountnum") != "")
            {
                demandModel.CountNum = Convert.ToInt32(XYRequest.GetFormString("txtccountnum"));
            }
            long userid = demandDAL.Update(demandModel);
            if (userid >= 0)
            {
                if (this.webInfo.EditInfoAuditingType)
                {
                    Auditing ac = new Auditing();
                    ac.UpdatesAuditing(infoId, "i_Demand", AuditingState.通过审核);
                }
                else
                {
                    Auditing ac = new Auditing();
                    ac.UpdatesAuditing(infoId, "i_Demand", AuditingState.等待);
                }
                this.GotoMsgBoxPage("更新成功！", config.WebURL + "user/dis_post_step_2." + this.config.Suffix + "?type=editsuccess");
            }
            else
            {
                pageinfo.Meta += "<meta http-equiv=refresh content=\"0; url=" + this.config.WebURL + "user/dis_post_step_2." + this.config.Suffix + "?type=editdefeate\">";
            }

        }

        /// <summary>
        /// Service postings take only the shared fields, then go through the same audit and
        /// result-page flow.
        /// </summary>
        public void UpdateServiceInfo(long infoId, string moduleName)
        {
            var Bmodel = new ServiceInfo().GetItem(infoId);
            this.SetInfoValueByQuery(Bmodel);

            int userid = 0;
            userid = new ServiceInfo().Update(Bmodel);
            if (userid >= 0)
            {
                if (this.webInfo.EditInfoAuditingType)
                {
                    Auditing ac = new Auditing();
                    ac.UpdatesAuditing(infoId, "i_ServiceInfo", AuditingState.通过审核);
                }
                else
                {
                    Auditing ac = new Auditing();
                    ac.UpdatesAuditing(infoId, "i_ServiceInfo", AuditingState.等待);
                }
                this.GotoMsgBoxPage("更新成功！", config.WebURL + "user/dis_post_step_2." + this.config.Suffix + "?type=editsuccess");
            }
            else
            {
                pageinfo.Meta += "<meta http-equiv=refresh content=\"0; url="+this.config.WebURL+"user/dis_post_step_2."+this.config.Suffix+"?type=editdefeate\">";
            }
        }

        /// <summary>
        /// One pass of Replace turns each ",," into ","; after that either one leading comma or, if
        /// there is none, one trailing comma is removed. For example ",3,,4," becomes ",3,4," and
        /// then "3,4,".
        /// </summary>
        string ReplaceComma(string strAt_ID)
        {
            strAt_ID = strAt_ID.Replace(",,", ",");
            if (strAt_ID.StartsWith(","))
            {
                strAt_ID = strAt_ID.Substring(1);
                return strAt_ID;
            }
            else
                if (strAt_ID.EndsWith(","))
                {
                    strAt_ID = strAt_ID.Substring(0, strAt_ID.Length - 1);
                    return strAt_ID;
                }
            return strAt_ID;
        }

        /// <summary>
        /// Sends the member to a message page saying the update failed because the posting is
        /// missing or deleted, with a link back to the referring address.
        /// </summary>
        private void PageError()
        {
            string strBackUrl = HttpContext.Current.Request.UrlReferrer.ToString();
            this.GotoMsgBoxPage("更新失败，信息不存在或已被删除！", strBackUrl);
        }
    }
}
