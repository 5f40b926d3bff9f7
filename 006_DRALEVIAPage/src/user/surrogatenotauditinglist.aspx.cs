/*
 * Lists the current user's unexpired service entries in one module whose AuditingState is 0, with
 * counts for the other states. OnLoad takes the module from the ename query value, or "service"
 * when it is empty. It then binds the list on a GET, deletes the posted ids, or rebinds for a
 * search post. BindData calls InitParam for filter, keyword and page, runs the count queries and
 * fetches one page into infolist.
 */
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using System;
using System.Data;

namespace DRALEVIA.Page.user
{
    public class surrogatenotauditinglist : UserBasePage
    {
        /// <summary>
        /// Counts behind the state tabs: unexpired entries with AuditingState 1, 0 and null, plus
        /// expired entries of any state. All are limited to this user and module.
        /// </summary>
        public int auditedcount;
        public int notauditedcount;
        public int auditingcount;
        public int datedcount;
        public DataTable infolist;
        protected string infotype = "all";
        protected string key = "";
        protected ModuleInfo module;
        protected string infoimg = "";

        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);
            pageinfo.OnLoadEvents = "businessinfo();";
            string strModuleName = "";
            strModuleName = XYRequest.GetQueryString("ename");

            if (strModuleName == "")
            {
                strModuleName = "service";
            }
            pageinfo.ModuleFlag = strModuleName;
            module = moduleConfig.GetItem(strModuleName);
            pageinfo.PageTitle = module.CName + "列表";

            if (!XYRequest.IsPost())
            {
                BindData();
            }
            else
            {
                string strTip = "";
                // The button value 删除 selects delete. Each comma-separated id in SD_ID is reparsed
                // through MyConvert.GetInt64 and the list is rejoined, so Deletes receives only
                // numbers.
                if (XYRequest.GetFormString("surrogate") == "删除")
                {
                    string strIds = XYRequest.GetFormString("SD_ID");
                    if (strIds != "")
                    {
                        strIds = string.Join(",", Array.ConvertAll(strIds.Split(','), s => MyConvert.GetInt64(s.Trim()).ToString()));
                        int a = 0;
                        a = new DRALEVIA.Business.ServiceInfo().Deletes(strIds);
                        // Any non-negative result, including zero rows, is reported as success.
                        if (a >= 0)
                        {
                            strTip = "删除成功！";
                        }
                        else
                        {
                            strTip = "删除失败！";
                        }
                        GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/surrogatenotauditinglist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + strTip + "</a>", config.WebURL + "user/surrogatenotauditinglist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "");
                    }
                    // With no ids posted, the list is simply rebound.
                    BindData();
                    return;

                }
                else if (XYRequest.GetFormString("submit_search") == "查询")
                {
                    BindData();
                }
            }

        }

        private void InitParam()
        {
            infotype = "all";
            // A POST starts from page 1, so a new filter or search does not keep an old page
            // number. A GET reads page, type and key from the query string and unescapes key.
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
                key = Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
            }
            pageinfo.PageSize = 20;
        }

        public void BindData()
        {

            InitParam();
            // Single quotes are doubled because the module name is placed inside quoted SQL
            // literals below.
            string moduleName = pageinfo.ModuleFlag.Replace("'", "''");
            auditedcount = Function.GetRows(" XYV_ServiceInfo ", "S_ID", " where S_EndTime>'" + System.DateTime.Now + "' and AuditingState=1 and U_ID=" + userinfo.userid + " and ModuleName='" + moduleName + "'");
            auditingcount = Function.GetRows(" XYV_ServiceInfo ", "S_ID", " where  S_EndTime>'" + System.DateTime.Now + "' and AuditingState is null and U_ID=" + userinfo.userid + " and ModuleName='" + moduleName + "'");
            notauditedcount = Function.GetRows(" XYV_ServiceInfo ", "S_ID", " where S_EndTime>'" + System.DateTime.Now + "' and AuditingState=0 and U_ID=" + userinfo.userid + " and ModuleName='" + moduleName + "'");
            datedcount = Function.GetRows("XYV_ServiceInfo", "S_ID", " where S_EndTime<'" + System.DateTime.Now + "' and U_ID=" + userinfo.userid + " and ModuleName='" + moduleName + "'");

            string strCondition = " where S_EndTime>'" + System.DateTime.Now + "' and AuditingState=0 and U_ID=" + userinfo.userid + " and ModuleName='" + moduleName + "'";
            // An empty or "all" infotype adds no S_Flag filter; any other value goes through
            // MyConvert.GetInt32.
            if (infotype != "" && infotype != "all")
            {
                strCondition = strCondition + " and  S_Flag=" + MyConvert.GetInt32(infotype);
            }
            if (key != "")
            {
                strCondition = strCondition + "  and S_Title like '%" + key.Replace("'", "''") + "%'";
            }

            pageinfo.PageCount = Function.GetRows(" XYV_ServiceInfo ", "S_ID", strCondition);
            // The pager URL carries ename, infotype and the escaped key, so the next GET rebuilds
            // the same filter in InitParam.
            this.SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/surrogatenotauditinglist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "&infotype=" + infotype + "&key=" + Utils.JSEscape(key) + "", pageinfo.PageCount, pageinfo.PageSize);
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, strCondition, " order by S_AddTime desc ", " XYV_ServiceInfo ", "S_Title,S_ID,S_Flag,S_AddTime,S_Pause,S_ClickNum,S_MessageNum,ST_ID,S_EndTime,ST_Name", " S_ID ");
        }

        /// <summary>
        /// Converts the id text with MyConvert.GetInt64 and defers to the base GetInfoImgHref
        /// overload for the i_serviceinfo table.
        /// </summary>
        protected string GetInfoImgHref(string strInfoId)
        {
            long InfoId = MyConvert.GetInt64(strInfoId);
            return GetInfoImgHref("i_serviceinfo", InfoId);

        }
    }
}
