/*
 * Lists the signed-in user's demand records for one module from the XYV_Demand view, limited to
 * records before their end date with AuditingState 0, together with per-state counts. OnLoad picks
 * the module from the "ename" query value. When the posted Supply button is the delete one, it
 * checks that every posted SD_ID belongs to the user, calls Demand.Deletes and goes to a message
 * page. BindDate then reads paging and filters through InitParam and builds one WHERE clause that
 * serves both the row count and the page fetch, so the pager and the rows agree.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Template;
using DRALEVIA.Configuration;

namespace DRALEVIA.Page.user
{
    public class buylistnotauditing : UserBasePage
    {
        public DataTable infolist;
        public string PauseCount = "";
        private string message = "";
        protected string infotype = "all";
        protected string key = "";
        protected string infoimg = "";
        /// <summary>
        /// These counts are filled by BindDate for the page template, each restricted to the
        /// current user and module.
        /// </summary>
        public int auditedcount =0 ;//已经通过的
        public int notauditedcount = 0;//被拒绝的
        public int auditingcount = 0;//正审核的
        public int datedcount = 0;//过期的
        public int SumCount = 0;//全部条数
        public int summessage = 0;//所有留言
        public ModuleInfo module;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = "businessinfo();";
            string moduleEName = "";
            moduleEName = XYRequest.GetQueryString("ename");

            if (moduleEName == "")
            {
                // A missing ename falls back to "machining", so moduleConfig.GetItem always
                // receives a key.
                moduleEName = "machining";
            }
            pageinfo.ModuleFlag = moduleEName;
            module = moduleConfig.GetItem(moduleEName);
            pageinfo.PageTitle = moduleConfig.GetItem(moduleEName).CName + "列表";
            if (XYRequest.IsPost())
            {
                
                string supply = XYRequest.GetFormString("SupplyInfo");
                if (XYRequest.GetFormString("Supply") == "删除")
                {
                    // ToIdList yields "" when any piece is not a whole number, so a list like
                    // "1,x" deletes nothing.
                    string ids = ToIdList(XYRequest.GetFormString("SD_ID"));
                    // The rows matching these ids for this user must number exactly as many as the
                    // ids posted. With "4,7" where only 4 is the user's, 1 ≠ 2, so ids is cleared
                    // and the failure message is kept. A duplicate such as "4,4" also fails, since
                    // 1 ≠ 2.
                    if (ids != "" && Function.GetRows(" XYV_Demand ", "SD_ID", " where SD_ID in (" + ids + ") and U_ID=" + userinfo.userid.ToString()) != ids.Split(',').Length)
                    {
                        ids = "";
                        message = "删除失败！";
                    }
                    if (ids != "")
                    {
                        Demand bll = new Demand();
                        int flag = 0; ;
                        flag = bll.Deletes(ids);
                        // Any non-negative return from Deletes, zero included, is reported as
                        // success.
                        if (flag >= 0)
                        {
                            message = "删除成功！";
                        }
                        else
                        {
                            message = "删除失败！";
                        }
                    }
                    
                    // The message link and the target URL both lead back to this list with the
                    // same ename.
                    string sRetunstr = "<a href=\"" + config.WebURL + "user/buylistnotauditing." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + message + "</a>";
                    GotoMsgBoxPage(sRetunstr, "" + config.WebURL + "user/buylistnotauditing." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "");
                }
                else if (XYRequest.GetFormString("submit_search") == "查询")
                {
                    
                }
            }
            BindDate(userinfo.userid);
        }
        /// <summary>
        /// On a post, the filter type and key come from the form and paging restarts at page 1. On
        /// a GET they come from the pager's query string, where the key is unescaped to match the
        /// Utils.JSEscape used when the pager URL is built.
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
                key = Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
            }
            pageinfo.PageSize = 20;
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="userID"></param>
        public void BindDate(long userID)
        {
            InitParam();
            // Single quotes are doubled because the module name is placed inside a SQL string
            // literal.
            string moduleFlag = pageinfo.ModuleFlag.Replace("'", "''");
            // Records still before their end date are counted by AuditingState: 1, null and 0.
            // Records past their end date are counted whatever their state. A record whose
            // SD_EndDate equals the current time falls into none of the four counts.
            auditedcount = Function.GetRows(" XYV_Demand ", "SD_ID", " where SD_EndDate>'" + System.DateTime.Now + "' and AuditingState=1 and U_ID=" + userID.ToString() + " and moduleName='" + moduleFlag + "'");
            auditingcount = Function.GetRows(" XYV_Demand ", "SD_ID", " where SD_EndDate>'" + System.DateTime.Now + "' and  AuditingState is null and U_ID=" + userID.ToString() + " and moduleName='" + moduleFlag + "'");
            notauditedcount = Function.GetRows(" XYV_Demand ", "SD_ID", " where SD_EndDate>'" + System.DateTime.Now + "' and AuditingState=0 and U_ID=" + userID.ToString() + " and moduleName='" + moduleFlag + "'");
            datedcount = Function.GetRows("XYV_Demand", "SD_ID", " where SD_EndDate<'" + System.DateTime.Now + "' and U_ID=" + userID.ToString() + " and moduleName='" + moduleFlag + "'");
            

            // The listed rows use the same state as notauditedcount, narrowed further by the
            // optional filters below.
            string sWhere = " where  SD_EndDate>'" + System.DateTime.Now + "'  and  AuditingState=0 and U_ID=" + userID.ToString() + " and moduleName='" + moduleFlag + "'";
            int flagValue;
            // An empty, "all" or non-numeric infotype leaves SD_Flag unfiltered, while "2" adds
            // SD_Flag=2.
            if (infotype != "" && infotype!="all" && int.TryParse(infotype, out flagValue))
            {
                sWhere = sWhere + " and  SD_Flag=" + flagValue;
            }
            if (key != "")
            {
                // The key becomes a contains-match on the title. Its quotes are doubled, but % and
                // _ in the key keep their LIKE wildcard meaning.
                sWhere = sWhere + "  and SD_Title like '%" + key.Replace("'", "''") + "%'";
            }
            // PageCount holds the matching row count here and is passed to SetPagination as the
            // total.
            pageinfo.PageCount = Function.GetRows(" XYV_Demand ", "SD_ID", sWhere);
            // The pager URL carries ename, infotype and the escaped key, so a later page request
            // rebuilds the same filter through InitParam.
            SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/buylistnotauditing." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "&infotype=" + infotype + "&key=" + Utils.JSEscape(key), pageinfo.PageCount, pageinfo.PageSize);
            infolist = Function.GetPages(pageinfo.PageSize,//每页显示记录数
                        pageinfo.PageIndex,//当前第几页
                        sWhere, //条件
                        " order by SD_PublishDate  desc ", //需要排序的字段
                        " XYV_Demand ",//表名/视图名
                        "SD_ID,SD_Title,SD_PublishDate,SD_IsSupply,SD_ClickNum,SD_Flag,MT_ID,MT_Name,SD_EndDate,SD_MessageNum",//返回指定字段
                        " SD_ID ");//主键
        }
        /// <summary>
        /// Converts the id text with MyConvert.GetInt64 and delegates to the two-argument overload.
        /// </summary>
        protected string GetInfoImgHref(string strInfoId)
        {
            long InfoID = MyConvert.GetInt64(strInfoId);
            return GetInfoImgHref("i_demand", InfoID);//"i_demand"为站点目录，用于图片完整的访问路径
        }

        /// <summary>
        /// Each comma-separated piece is trimmed, parsed as a long and written back in canonical
        /// form, so " 3, 05" becomes "3,5". An empty piece, as in "1,,2" or a trailing comma, or
        /// any other unparsable piece makes the whole result "".
        /// </summary>
        private static string ToIdList(string ids)
        {
            if (string.IsNullOrEmpty(ids))
            {
                return "";
            }
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                long id;
                if (!long.TryParse(parts[i].Trim(), out id))
                {
                    return "";
                }
                parts[i] = id.ToString();
            }
            return string.Join(",", parts);
        }

    }
}
