/*
 * Lists the signed-in user's expired supply entries (SD_EndDate before now) for one module, which
 * defaults to offer, together with per-state counters, type and keyword filters and paging of 20
 * rows. A plain request binds data at once. A post branches on which button value was sent: delete
 * removes the submitted ids that OwnIds lets through, search rebinds with the form filters, and
 * republish refreshes each owned id. Republishing sets SD_PublishDate to now and SD_EndDate to now
 * plus the item's UseFulDate days, so the entry leaves this expired list. BindData always runs
 * InitParam first so the filters and page index match the request type.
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
    public class supplylistdated : UserBasePage
    {
        #region
        /// <summary>
        /// The four counters are filled by BindData: the first three count unexpired entries with
        /// AuditingState 1, null and 0, and datedcount counts expired entries whatever their state.
        /// </summary>
        public DataTable infolist;
        public int auditedcount;
        public int auditingcount;
        public int notauditedcount;
        public int datedcount;
        public ModuleInfo module;
        public string number = "";
        public string audt = "";
        /// <summary>
        /// An infotype of "all" or empty adds no SD_Flag condition, and an empty key adds no title
        /// condition; both are reset by InitParam.
        /// </summary>
        protected string infotype = "all";
        protected string key = "";
        protected string infoimg = "";
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // OnLoadEvents names the client script function run after the page loads.
            pageinfo.OnLoadEvents = "businessinfo();";

            #region 初始化
            string ename = DRALEVIA.Core.XYRequest.GetQueryString("ename");
            if (ename == "")
            {
                // A missing ename falls back to the offer module, whose CName becomes the page
                // title.
                ename = "offer";
            }
            pageinfo.ModuleFlag = ename;
            module = moduleConfig.GetItem(ename);
            this.pageinfo.PageTitle = moduleConfig.GetItem(ename).CName + "列表";
            #endregion

            // On a post, data is bound only inside the branch for the button that was pressed.
            if (!XYRequest.IsPost())
            {
                BindData(this.userinfo.userid);
            }
            else
            {
                string strMessage = "";
                //批量删除
                if (XYRequest.GetFormString("Supply") == "删除")
                {
                    // The SD_ID form value is filtered through OwnIds against XYV_Supply. When
                    // nothing is left, nothing is deleted and this request does not bind data.
                    string sd_id = XYRequest.GetFormString("SD_ID");
                    sd_id = OwnIds(sd_id, "XYV_Supply", "SD_ID");
                    if (sd_id != "")
                    {
                        int result = 0;
                        Supply sbll = new Supply();

                        // Deletes receives the whole filtered id list; any result of 0 or more is
                        // reported as success.
                        result = sbll.Deletes(sd_id);
                        if (result >= 0)
                        {
                            strMessage = "删除成功！";
                        }
                        else
                        {
                            strMessage = "删除失败！";
                        }
                        GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/supplylistdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + strMessage + "</a>", config.WebURL + "user/supplylistdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                        BindData(this.userinfo.userid);

                    }
                }
                else
                {
                    if (XYRequest.GetFormString("submit_search") == "查询")
                    {
                        // The search button leads to BindData, whose InitParam reads infotype and
                        // key from the form and restarts at page 1.
                        BindData(this.userinfo.userid);
                    }
                    else
                    {
                        if (XYRequest.GetFormString("setadd") == "重发")
                        {
                            string Arrsd_id = XYRequest.GetFormString("SD_ID");
                            if (Arrsd_id != "")
                            {
                                // The id list is split on commas, and each part is converted with
                                // Convert.ToInt64.
                                string[] ArrsdID = Arrsd_id.Split(',');
                                for (int i = 0; i < ArrsdID.Length; i++)
                                {
                                    // An id is processed only if a row exists with that SD_ID and
                                    // the current U_ID; other ids are skipped.
                                    if (Function.GetRows("XYV_Supply", "SD_ID", " where SD_ID=" + Convert.ToInt64(ArrsdID[i]) + " and U_ID=" + this.userinfo.userid) <= 0)
                                    {
                                        continue;
                                    }
                                    string strwhere = " where SD_ID=" + Convert.ToInt64(ArrsdID[i]);
                                    SupplyInfo info = new SupplyInfo();
                                    Supply sbll = new Supply();
                                    // The item is loaded to read UseFulDate; for example, a value
                                    // of 30 sets SD_EndDate to 30 days from now, which moves the
                                    // entry out of this expired list.
                                    info = sbll.GetItem(Convert.ToInt64(ArrsdID[i].ToString()));
                                    // UpdateSD_refurbish applies the new publish and end dates to
                                    // the i_Supply row selected by strwhere.
                                    int result = DRALEVIA.Core.Function.UpdateSD_refurbish("i_Supply", strwhere, "SD_PublishDate='" + DRALEVIA.Core.Utils.GetDateTime() + "' , SD_EndDate='" + System.DateTime.Now.AddDays(info.UseFulDate) + "'");
                                    if (result >= 0)
                                    {
                                        // strMessage is overwritten on each iteration, so the
                                        // message box shows the outcome for the last id processed.
                                        strMessage = "您选择的信息已被重发！";
                                    }
                                    else
                                    {
                                        strMessage = "您选择的信息重发失败！";
                                    }
                                }
                                // 各条处理完后显示消息（消息框结束本次请求）
                                GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/supplylistdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + strMessage + "</a>", config.WebURL + "user/supplylistdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                                BindData(this.userinfo.userid);
                            }
                        }

                    }
                }
            }
        }


        private void InitParam()
        {
            this.infotype = "all";
            if (XYRequest.IsPost())
            {
                this.infotype = XYRequest.GetFormString("infotype");
                this.key = XYRequest.GetFormString("key").Trim();
                // A post is a new search, so filters come from the form and paging restarts at
                // page 1.
                this.pageinfo.PageIndex = 1;
            }
            else
            {
                this.pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
                this.infotype = XYRequest.GetQueryString("infotype");
                // The key is unescaped because the pager URL built in BindData carries it
                // JS-escaped.
                this.key = DRALEVIA.Core.Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
            }
            this.pageinfo.PageSize = 20;
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData(long userId)
        {
            InitParam();
            // Quotes in the module name are doubled so it fits inside a SQL string literal; a null
            // flag becomes an empty name.
            string moduleName = (pageinfo.ModuleFlag ?? "").Replace("'", "''");
            this.auditedcount = Function.GetRows(" XYV_Supply ", "SD_ID", " where  SD_EndDate>'" + System.DateTime.Now + "'  and  AuditingState=1 and U_ID=" + userId + " and moduleName='" + moduleName + "'");
            this.auditingcount = Function.GetRows(" XYV_Supply ", "SD_ID", " where  SD_EndDate>'" + System.DateTime.Now + "'  and  AuditingState is null and U_ID=" + userId + " and moduleName='" + moduleName + "'");
            this.notauditedcount = Function.GetRows(" XYV_Supply ", "SD_ID", " where  SD_EndDate>'" + System.DateTime.Now + "'  and  AuditingState=0 and U_ID=" + userId + " and moduleName='" + moduleName + "'");
            // An entry whose SD_EndDate equals the current time exactly is counted by neither the
            // unexpired counters nor datedcount.
            this.datedcount = Function.GetRows("XYV_Supply", "SD_ID", " where SD_EndDate<'" + System.DateTime.Now + "' and U_ID=" + userId + " and moduleName='" + moduleName + "'");


            // Unlike the counters, the list filter has no audit-state condition: it selects every
            // expired entry of this user and module.
            string swhere = " where  SD_EndDate<'" + System.DateTime.Now + "' and  U_ID=" + userId + " and moduleName='" + moduleName + "'";

            if (this.infotype != "" && this.infotype != "all")
            {
                // infotype is converted with MyConvert.GetInt32 first, so only a number is
                // appended to the SD_Flag condition.
                swhere += " and  SD_Flag=" + MyConvert.GetInt32(this.infotype);
            }
            if (this.key != "")
            {
                // Quotes in the keyword are doubled inside a contains match; for example, a'b
                // becomes SD_Title like '%a''b%'.
                swhere += "  and SD_Title like '%" + this.key.Replace("'", "''") + "%'";
            }

            this.pageinfo.PageCount = Function.GetRows(" XYV_Supply ", "SD_ID", swhere);

            // The filtered total in PageCount feeds the pager, and the URL keeps ename, infotype
            // and the escaped key so later pages repeat the same filter.
            this.SetPagination(this.pageinfo.PageIndex, "" + config.WebURL + "user/supplylistdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "&infotype=" + this.infotype + "&key=" + DRALEVIA.Core.Utils.JSEscape(this.key), this.pageinfo.PageCount, this.pageinfo.PageSize);
            // One page, newest SD_PublishDate first, is fetched with SD_ID as the key column.
            this.infolist = Function.GetPages(this.pageinfo.PageSize, this.pageinfo.PageIndex, swhere, " order by SD_PublishDate desc ", " XYV_Supply ", "SD_ID,SD_title,sd_publishdate,SD_Flag,SD_IsSupply,SD_ClickNum,isshop,SD_MessageNum,SD_EndDate,SD_Price,PT_Name,P_ID", " SD_ID ");
        }

        /// <summary>
        /// 获取信息图片链接
        /// <param name="strInfoId">信息ID</param>
        /// </summary>
        protected string GetInfoImgHref(string strInfoId)
        {
            // The id string is converted with MyConvert.GetInt64, and the base helper is asked for
            // the image link of that record in i_supply.
            long tmpId = DRALEVIA.Core.MyConvert.GetInt64(strInfoId);
            return base.GetInfoImgHref("i_supply", tmpId);
        }

    }
}
