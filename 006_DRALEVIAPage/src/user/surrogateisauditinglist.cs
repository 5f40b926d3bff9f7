/*
 * Lists the current member's pending service entries for one module: entries not yet expired whose
 * audit state is still null. The module comes from the "ename" query value and falls back to
 * "service". On a GET request the page binds straight away. On a POST it either deletes the
 * member's selected entries and redirects through a message page, or rebinds with the search
 * filters. BindData first calls InitParam to read the filters, then fills four status counts and
 * one page of rows, all exposed as public fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Core;
using DRALEVIA.Configuration;

namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 会员管理待审核信息列表页 
    /// </summary>
    public class surrogateisauditinglist : UserBasePage
    {
        /// <summary>
        /// 已通过数
        /// </summary>
        public int auditedcount = 0;
        /// <summary>
        /// 未通过数
        /// </summary>
        public int notauditedcount = 0;
        /// <summary>
        /// 未审核数
        /// </summary>
        public int auditingcount = 0;
        /// <summary>
        /// 已到期数
        /// </summary>
        public int datedcount;

        /// <summary>
        /// "all" or empty means no S_Flag filter; any other value is parsed with MyConvert.GetInt64
        /// into an S_Flag condition.
        /// </summary>
        protected string infotype = "all";
        /// <summary>
        /// Title search text, trimmed, with single quotes doubled before it goes into the LIKE
        /// clause.
        /// </summary>
        protected string key = "";

        /// <summary>
        /// One page of at most PageSize rows, newest S_AddTime first, holding the columns listed in
        /// BindData.
        /// </summary>
        public DataTable infolist;
        //模块
        protected ModuleInfo module;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            pageinfo.OnLoadEvents = "businessinfo();";
            string ename = "";
            ename = XYRequest.GetQueryString("ename");

            // An empty ename falls back to "service", so ModuleFlag, the module lookup and every
            // query filter always have a value.
            if (ename == "")
            {
                ename = "service";
            }
            pageinfo.ModuleFlag = ename;
            module = moduleConfig.GetItem(ename);


            pageinfo.PageTitle = module.CName + "列表";
            if (!XYRequest.IsPost())
            {

                BindData();

            }
            else
            {
                string strMessage = "";

                //判断按钮是删除还是信息查询,如果是删除操作
                if (XYRequest.GetFormString("surrogate") == "删除")
                {

                    // Only the member's own ids survive, so the list passed to Deletes holds digits
                    // and commas only.
                    string S_ID = OwnIds(XYRequest.GetFormString("SD_ID"), "XYV_ServiceInfo", "S_ID");

                    // When no id parses or none is the member's own, nothing is deleted and nothing is bound.
                    if (S_ID != "")
                    {
                        DRALEVIA.Business.ServiceInfo ServiceBLL = new DRALEVIA.Business.ServiceInfo();

                        int pnum = ServiceBLL.Deletes(S_ID);

                        // Any result of zero or more counts as success, including zero rows
                        // deleted; only a negative result reports failure.
                        if (pnum >= 0)
                        {
                            strMessage = "删除成功！";
                        }
                        else
                        {
                            strMessage = "删除失败！";
                        }

                        // The message links back to this list with the same ename only, so the
                        // type and key filters are dropped.
                        GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/surrogateisauditinglist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + strMessage + "</a>", "" + config.WebURL + "user/surrogateisauditinglist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "");
                        BindData();
                    }
                }
                else if (XYRequest.GetFormString("submit_search") == "查询")
                {
                    // InitParam reads the search fields from the form and resets to page 1.
                    BindData();
                }
            }

        }

        /// <summary>
        /// 初始化搜索参数
        /// </summary>
        private void InitParam()
        {

            infotype = "all";
            if (XYRequest.IsPost())
            {
                infotype = XYRequest.GetFormString("infotype");
                key = XYRequest.GetFormString("key").Trim();
                // A new search always starts at the first page.
                pageinfo.PageIndex = 1;
            }
            else
            {
                // On GET the page index defaults to 1, and the key is unescaped with
                // Utils.JSunescape to undo the Utils.JSEscape applied to the pagination links.
                pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
                infotype = XYRequest.GetQueryString("infotype");
                key = Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
            }
            pageinfo.PageSize = 20;

        }

        #region 绑定数据

        
        /// <summary>
        ///分页绑定数据
        /// </summary>
        public void BindData()
        {
            InitParam();
            // The first three counts cover unexpired entries split by A_IsAudited: 1, null and 0.
            // datedcount covers expired entries whatever their audit state, so an entry past its
            // S_EndTime falls only in datedcount.
            auditedcount = Function.GetRows(" XYV_ServiceInfo ", "S_ID", " where  S_EndTime>'" + DateTime.Now + "' and A_IsAudited=1 and U_ID=" + userinfo.userid + " and moduleName='" + pageinfo.ModuleFlag.Replace("'", "''") + "'");
            auditingcount = Function.GetRows(" XYV_ServiceInfo ", "S_ID", " where S_EndTime>'" + DateTime.Now + "' and A_IsAudited is null and U_ID=" + userinfo.userid + " and moduleName='" + pageinfo.ModuleFlag.Replace("'", "''") + "'");
            notauditedcount = Function.GetRows(" XYV_ServiceInfo ", "S_ID", " where S_EndTime>'" + DateTime.Now + "' and A_IsAudited=0 and U_ID=" + userinfo.userid + " and moduleName='" + pageinfo.ModuleFlag.Replace("'", "''") + "'");
            datedcount = Function.GetRows("XYV_ServiceInfo", "S_ID", " where S_EndTime<'" + DateTime.Now + "' and U_ID=" + userinfo.userid + " and moduleName='" + pageinfo.ModuleFlag.Replace("'", "''") + "'");
            // The base condition matches auditingcount, so with no filters the listed total equals
            // auditingcount.
            string strWhere = " where S_EndTime>'" + DateTime.Now + "' and  A_IsAudited is null and U_ID=" + userinfo.userid + " and moduleName='" + pageinfo.ModuleFlag.Replace("'", "''") + "'";

            if (infotype != "" && infotype != "all")
            {
                // For example, infotype "2" appends " and S_Flag=2".
                strWhere += " and  S_Flag=" + MyConvert.GetInt64(infotype) + "";
            }

            if (key != "")
            {
                // For example, key "ab" appends S_Title like '%ab%'.
                strWhere += "  and S_Title like '%" + key.Replace("'", "''") + "%'";
            }
            // PageCount receives the matching row count, which SetPagination gets together with
            // PageSize.
            pageinfo.PageCount = Core.Function.GetRows(" XYV_ServiceInfo ", "S_ID", strWhere);
            // The links carry ename, infotype and the escaped key, so each GET for another page
            // rebuilds the same filter in InitParam.
            SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/surrogateisauditinglist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "&infotype=" + infotype + "&key=" + Utils.JSEscape(key) + "", pageinfo.PageCount,pageinfo.PageSize);
            infolist = Core.Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, strWhere, " order by S_AddTime desc ", " XYV_ServiceInfo ", "At_Path,S_URL,S_Title,S_ID,S_Flag,S_AddTime,S_Pause,S_ClickNum,S_MessageNum,ST_ID,S_EndTime,ST_Name", " S_ID ");
            
        }
        #endregion
    }
}
