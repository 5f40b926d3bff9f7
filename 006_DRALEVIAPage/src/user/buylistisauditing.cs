/*
 * Shows the signed-in user's demand entries for one module from the XYV_Demand view and lets the
 * user delete selected ones. OnLoad resolves the module from the ename query value, handles a
 * delete POST, then calls BindDate. BindDate first runs InitParam, which sets infotype, key and
 * paging from the form or the query string. It then computes four status counts and fills infolist
 * with one page of unexpired entries that are still awaiting audit. GetOwnedIds limits deletion to
 * entries the user owns.
 */
namespace DRALEVIA.Page.user
{
    using System;
    using System.Data;
    using System.Web;
    using DRALEVIA.Business;
    using DRALEVIA.Configuration;
    using DRALEVIA.Core;
    using DRALEVIA.Model;
    using DRALEVIA.Page;

    public class buylistisauditing : UserBasePage
    {
        public DataTable infolist;
        public int auditedcount;
        public int notauditedcount;
        public int auditingcount;
        public int datedcount;
        public int SumCount;
        public int summessage;
        protected ModuleInfo module;
        public string PauseCount = "";
        private string message = "";

        public void BindDate(long userID)
        {
            InitParam();

            // Unexpired entries are counted by A_IsAudited: 1 goes to auditedcount, null to
            // auditingcount and 0 to notauditedcount. datedcount takes entries whose end date has
            // passed, whatever their audit state.
            auditedcount = Function.GetRows(" XYV_Demand ", "SD_ID", " where SD_EndDate>'" + DateTime.Now + "' and A_IsAudited=1 and U_ID=" + userID.ToString()+" and moduleName='" + pageinfo.ModuleFlag + "'");
            auditingcount = Function.GetRows(" XYV_Demand ", "SD_ID", " where  SD_EndDate>'" + DateTime.Now + "' and A_IsAudited is null and U_ID=" + userID.ToString() + " and moduleName='" + pageinfo.ModuleFlag + "'");
            notauditedcount = Function.GetRows(" XYV_Demand ", "SD_ID", " where SD_EndDate>'" + DateTime.Now + "' and A_IsAudited=0 and U_ID=" + userID.ToString() + " and moduleName='" + pageinfo.ModuleFlag + "'");
            datedcount = Function.GetRows("XYV_Demand", "SD_ID", " where SD_EndDate<'" + DateTime.Now + "' and U_ID=" + userID.ToString() + " and moduleName='" + pageinfo.ModuleFlag + "'");
            // The listed rows use auditingcount's filter, narrowed by the optional type and
            // keyword.
            string where = " SD_EndDate>'" + DateTime.Now + "'  and A_IsAudited is null and U_ID=" + userID.ToString() + " and moduleName='" + pageinfo.ModuleFlag + "'";

            int flag;
            // SD_Flag is filtered only when infotype parses as an integer; "all", an empty value
            // or text such as "x" leave it unfiltered.
            if (infotype != "" && infotype != "all" && int.TryParse(infotype, out flag))
            {
                where += " and  SD_Flag=" + flag;
            }
            if (key != "")
            {
                where += "  and SD_Title like '%" + key.Replace("'", "''") + "%'";
            }
            pageinfo.TotalRecord = DRALEVIA.Business.Utils.GetTotalRecotd(" XYV_Demand ", "SD_ID", where);
            // Page links carry ename, infotype and a JSEscape-encoded key, so InitParam can
            // rebuild the same filter from the query string on the next page.
            SetPagination(pageinfo.PageIndex, config.WebURL + "user/buylistisauditing." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "&infotype=" + infotype + "&key=" + DRALEVIA.Core.Utils.JSEscape(key) + "", pageinfo.TotalRecord, pageinfo.PageSize);
            infolist = DRALEVIA.Business.Utils.GetPaginationData("XYV_Demand", "SD_ID,SD_Title,At_Path,S_URL,SD_PublishDate,SD_IsSupply,SD_ClickNum,SD_Flag,MT_ID,MT_Name,SD_EndDate,SD_MessageNum", "SD_PublishDate", OrderType.DESC, where, pageinfo.PageSize, pageinfo.PageIndex);

        }
        /// <summary>
        /// Narrows a comma list of ids to those whose XYV_Demand row belongs to userID, running one
        /// count query per id. Blank or non-numeric parts are dropped and duplicates are kept. For
        /// example, "5, x,9,5" where the user owns only 5 gives "5,5".
        /// </summary>
        private string GetOwnedIds(string ids, long userID)
        {
            string owned = "";
            foreach (string part in ids.Split(','))
            {
                long id;
                if (long.TryParse(part.Trim(), out id) && Function.GetRows(" XYV_Demand ", "SD_ID", " where SD_ID=" + id.ToString() + " and U_ID=" + userID.ToString()) > 0)
                {
                    owned += (owned == "" ? "" : ",") + id.ToString();
                }
            }
            return owned;
        }

        #region 分页参数initparam
        protected string infotype = "all";
        protected string key = "";

        /// <summary>
        /// A POST is a new search and restarts at page 1. A GET takes PageIndex from the link,
        /// defaulting to 1, and decodes key with JSunescape to undo the JSEscape in BindDate's
        /// links.
        /// </summary>
        private void InitParam()
        {
            infotype = "all";
            if (XYRequest.IsPost())
            {
                infotype = XYRequest.GetFormString("infotype");
                key = XYRequest.GetFormString("key").Trim();
                pageinfo.PageIndex = 1;
            }
            else
            {
                pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
                infotype = XYRequest.GetQueryString("infotype");
                key = DRALEVIA.Core.Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
            }
            pageinfo.PageSize = 20;
        }
        #endregion
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = "businessinfo();";
            string eName = "";
            eName = XYRequest.GetQueryString("ename");
            // Without an ename value the page falls back to the machining module.
            if (eName == "")
            {
                eName = "machining";
            }
            pageinfo.ModuleFlag = eName;
            module = moduleConfig.GetItem(eName);
            pageinfo.PageTitle = moduleConfig.GetItem(eName).CName + "列表";
            if (XYRequest.IsPost())
            {
                string ids = XYRequest.GetFormString("SupplyInfo");
                string submittype = XYRequest.GetFormString("Supply");
                // Only a Supply value of 删除 starts a deletion; any other POST just rebinds the
                // list with the posted filter.
                if (submittype == "删除")
                {
                    string DelIDS = XYRequest.GetFormString("SD_ID");
                    // With no SD_ID values, message stays empty and the message box shows an empty
                    // link.
                    if (DelIDS != "")
                    {
                        Demand dem = new Demand();
                        // sign stays -1 when none of the posted ids belong to the user, so that
                        // case reports failure without calling Deletes.
                        int sign = -1;
                        string ownedIDS = GetOwnedIds(DelIDS, userinfo.userid);
                        if (ownedIDS != "")
                        {
                            sign = dem.Deletes(ownedIDS);
                        }
                        if (sign >= 0)
                        {
                            message = "删除成功！";
                        }
                        else
                        {
                            message = "删除失败！";

                        }
                    }
                    GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/buylistisauditing." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + message + "</a>", config.WebURL + "user/buylistisauditing." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "");
                }
            }
            BindDate(userinfo.userid);
        }
    }
}
