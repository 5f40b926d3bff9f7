/*
 * Member's own supply list for one module, taken from the ename query value and defaulting to
 * "offer". A GET just binds the list. A POST is dispatched on the submitted button text to delete,
 * pause, enable, refresh, search or recommend-to-shop. The id lists in those actions go through
 * SafeIdList or OwnIdList and are limited to the current user. BindData reads its filter and page
 * from InitParam and fills four status counts, the filtered total, pagination and the current page
 * of rows.
 */
using System;
using System.Data;

using System.Text;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
namespace DRALEVIA.Page.user
{
	/// <summary>
	/// 供应信息的列表页面处理事件类,查询条件可以是
	/// 全部，有效，无效，审核中...
	/// </summary>
    public class supplylist : UserBasePage
    {
        /// <summary>
        /// 暂停数量
        /// </summary>
        public string PauseCount = "";
        /// <summary>
        /// 总数量
        /// </summary>
        public string SumCount = "";
        public string number = "";
        public string audt = "";

        /// <summary>
        /// 数据集
        /// </summary>
        public DataTable infolist;

        /// <summary>
        /// Counts for live approved, pending, rejected and expired records of this user and module,
        /// filled by BindData.
        /// </summary>
        public int auditedcount;
        public int auditingcount;
        public int notauditedcount;
        public int datedcount;

        protected DRALEVIA.Configuration.ModuleInfo module;
        /// <summary>
        /// Defaults to "all"; InitParam overwrites it from the form or query on each bind.
        /// </summary>
        protected string infotype="all";
        protected string key = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = "businessinfo();";

            #region 模块名
            string ename = "";
            ename = XYRequest.GetQueryString("ename");
            // With no ename, the module falls back to "offer", which also becomes the ModuleFlag
            // used in every query and URL below.
            if (ename == "")
            {
                ename = "offer";
            }
            pageinfo.ModuleFlag = ename;
            module = this.moduleConfig.GetItem(ename);
            pageinfo.PageTitle = moduleConfig.GetItem(ename).CName + "列表";
            
            #endregion
            if (!(XYRequest.IsPost()))
            {
                this.BindData(this.userinfo.userid);
            }
            else
            {
                string strMsg="";
                // The form's Supply value is the clicked button's label, and each branch matches
                // one label exactly.
                if (XYRequest.GetFormString("Supply") == "删除")
                {
                    string sIds = XYRequest.GetFormString("SD_ID");
                    if (sIds != "")
                    {
                        int result = 0;
                        Supply bll = new Supply();
                        // OwnIdList keeps only ids that belong to this user, and Deletes receives
                        // "0" when none do.
                        result = bll.Deletes(OwnIdList(sIds));
                        // Any non-negative count, including zero rows, is reported as success.
                        if (result >= 0)
                        {
                            strMsg = "删除成功！";
                        }
                        else
                        {
                            strMsg = "删除失败！";
                        }
                        // BindData still runs after the message box call, so the list is rebound
                        // on the same request.
                        GotoMsgBoxPage("<a href=\"" + this.config.WebURL + "user/supplylist." + this.config.Suffix + "?ename=" + this.pageinfo.ModuleFlag + "\">" + strMsg + "</a>", this.config.WebURL + "user/supplylist." + this.config.Suffix + "?ename=" + this.pageinfo.ModuleFlag + "");
                        BindData(this.userinfo.userid);
                    }
                }
                else if (XYRequest.GetFormString("Supply") == "暂停")
                {
                    string sIds = XYRequest.GetFormString("SD_ID");
                    if (sIds != "")
                    {
                        // Sets SD_IsSupply to 0 for the selected ids, limited to rows owned by the
                        // current user.
                        int result = Function.UpdateSD_Pause("i_Supply", " where SD_ID in (" + SafeIdList(sIds) + ") and U_ID=" + this.userinfo.userid + " ", " SD_IsSupply=0");
                        if (result >= 0)
                            strMsg = "您选择中的信息已被暂停！";
                        else
                            strMsg = "您选择中的信息暂停失败！";
                        GotoMsgBoxPage("<a href=\"" + this.config.WebURL + "user/supplylist." + this.config.Suffix + "?ename=" + this.pageinfo.ModuleFlag + "\">" + strMsg + "</a>", this.config.WebURL + "user/supplylist." + this.config.Suffix + "?ename=" + this.pageinfo.ModuleFlag + "");
                    }
                    // Unlike delete, the rebind here runs even when no ids were selected; the
                    // enable and recommend branches do the same.
                    BindData(this.userinfo.userid);
                }
                else if (XYRequest.GetFormString("Supply") == "启用")
                {
                    string sIds = XYRequest.GetFormString("SD_ID");
                    if (sIds != "")
                    {
                        int result = 0;
                        // Sets SD_IsSupply back to 1 under the same id and owner limits as pause.
                        result = Function.UpdateSD_Pause("i_Supply", " where SD_ID in (" + SafeIdList(sIds) + ") and U_ID=" + this.userinfo.userid + " ", " SD_IsSupply=1");
                        if (result >= 0)
                            strMsg = "您选择中的信息已被启用！";
                        else
                            strMsg = "您选择的信息启用失败！";
                        GotoMsgBoxPage("<a href=\"" + this.config.WebURL + "user/supplylist." + this.config.Suffix + "?ename=" + this.pageinfo.ModuleFlag + "\">" + strMsg + "</a>", this.config.WebURL + "user/supplylist." + this.config.Suffix + "?ename=" + this.pageinfo.ModuleFlag + "");
                    }
                    BindData(this.userinfo.userid);
                }
                else if (XYRequest.GetFormString("submit_search") == "查询")
                {
                    BindData(this.userinfo.userid);
                }
                else if (XYRequest.GetFormString("refurbish") == "刷新")
                {
                    //检查该会员级别是否能够刷新信息
                    UserReg bllg = new UserReg();
                    UserRegInfo ugp = bllg.GetItem(userinfo.userid);
                    // A refresh quota of 0 for the member's grade blocks refreshing entirely.
                    if (ugp.GradePopedomInfo.UGP_RefubishNum == 0)
                    {
                        GotoPage("<a href=\"" + this.config.WebURL + "user/supplylist." + this.config.Suffix + "\">当前用户不能刷新信息</a>");
                        return;
                    }
             
                    string sIds = XYRequest.GetFormString("SD_ID");
                    
                    if (sIds!= "")
                    {
                        // The quota is checked against the raw comma-separated count, so "5,6,7"
                        // with a quota of 2 is rejected before any refresh.
                        string[] idList = sIds.Split(',');
                     
                        int ids=idList.Length;
                        if (ids > ugp.GradePopedomInfo.UGP_RefubishNum)
                        {
                            GotoPage("<a href=\"" + this.config.WebURL + "user/supplylist." + this.config.Suffix + "?ename=" + this.pageinfo.ModuleFlag + "\">该用户一次只能刷新" + ugp.GradePopedomInfo.UGP_RefubishNum + "条记录！</a>");
                        }
                        else
                        {
                            Supply dal = new Supply();
                            
                            strMsg = "<table border=0 width=80%>";
                            strMsg += "<tr bgcolor=#eeeeee><th width=40%>信息名称</th><th width=60%>刷新结果</th></tr>";
                            for (int i = 0; i < ids; i++)
                            {

                                // Each id is refreshed on its own, and its title and result text
                                // become one row in the HTML summary table.
                                Int64 infoid = (Int64)MyConvert.GetInt64(idList[i].ToString());
                                string strResult = XYInfo.RefreshInfo(InfoType.SupplyInfo, pageinfo.ModuleFlag, userinfo.userid, infoid);

                                strMsg = strMsg + "<tr><td>" + dal.GetItem(infoid).Title + "</td><td>" + strResult + "</td></tr>";
                            }
                            strMsg = strMsg + "</table><br/>";

                            GotoMsgBoxPage(strMsg, 10, "" + this.config.WebURL + "user/supplylist." + this.config.Suffix + "?ename=" + this.pageinfo.ModuleFlag + "");
                        }
                        BindData(this.userinfo.userid);
                    }
                }
                
                else if (XYRequest.GetFormString("Supply") == "推荐到网店首页")
                {
                    string sIds = XYRequest.GetFormString("SD_ID");
                    int isaudit = 0;
                    if (sIds != "")
                    {

                        // Sets isshop to 1 on the selected rows owned by the user.
                        isaudit = Function.UpdateColumuByWhere("isshop", "1", " where SD_ID in (" + SafeIdList(sIds) + ") and U_ID=" + this.userinfo.userid + " ", "i_Supply");
                        if (isaudit >= 0)
                            strMsg = "您选择中的信息已被推荐到网店！";
                        else
                            strMsg = "您选择的信息推荐失败！";
                        GotoMsgBoxPage("<a href=\"" + this.config.WebURL + "user/supplylist." + this.config.Suffix + "?ename=" + this.pageinfo.ModuleFlag + "\">" + strMsg + "</a>", this.config.WebURL + "user/supplylist." + this.config.Suffix + "?ename=" + this.pageinfo.ModuleFlag + "");
                    }
                    BindData(this.userinfo.userid);
                }
            }
        }

        /// <summary>
        /// 只保留数字编号
        /// </summary>
        private static string SafeIdList(string ids)
        {
            // Keeps only the entries that parse as long integers and rejoins them: " 12, x,34"
            // becomes "12,34", and input with no valid number becomes "0", so the IN clause always
            // has at least one value.
            StringBuilder sb = new StringBuilder();
            foreach (string id in ids.Split(','))
            {
                long value;
                if (long.TryParse(id.Trim(), out value))
                {
                    if (sb.Length > 0) sb.Append(',');
                    sb.Append(value);
                }
            }
            return sb.Length > 0 ? sb.ToString() : "0";
        }

        /// <summary>
        /// 只保留当前会员自己的信息编号
        /// </summary>
        private string OwnIdList(string ids)
        {
            // Looks up which of the sanitized ids exist with this user's U_ID and returns only
            // those; for "3,9" where only 9 is the user's, the result is "9", and no match gives
            // "0".
            DataTable dt = Function.GetDataTable(" where SD_ID in (" + SafeIdList(ids) + ") and U_ID=" + this.userinfo.userid + " ", " ", "i_Supply");
            StringBuilder sb = new StringBuilder();
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    if (sb.Length > 0) sb.Append(',');
                    sb.Append(Convert.ToInt64(row["SD_ID"]));
                }
            }
            return sb.Length > 0 ? sb.ToString() : "0";
        }

        private void InitParam()
        {
            this.infotype = "all";
            // A post starts a new search, so the filter comes from the form and the page resets to
            // 1.
            if (XYRequest.IsPost())
            {
                this.infotype = XYRequest.GetFormString("infotype");
                this.key = XYRequest.GetFormString("key").Trim();
              
                this.pageinfo.PageIndex = 1;

            }
            else
            {
              
                this.pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
                this.infotype = XYRequest.GetQueryString("infotype");
                // The key in the query was escaped by JSEscape in the pagination URL, so it is
                // unescaped here before use.
                this.key = DRALEVIA.Core.Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
            }
            this.pageinfo.PageSize = 20;
        }

        /// <summary>
        /// 分页输出信息
        /// </summary>
        public void BindData(Int64 userId)
        {
            this.InitParam();
            // All four counts share the user and module scope; the first three cover records whose
            // end date is still in the future, split by A_IsAudited being 1, null or 0.
            auditedcount = Function.GetRows(" XYV_Supply ", "SD_ID", " where SD_EndDate>'" + DateTime.Now + "' and  A_IsAudited=1 and U_ID=" + userId + " and moduleName='" + pageinfo.ModuleFlag + "'");
            auditingcount = Function.GetRows(" XYV_Supply ", "SD_ID", " where SD_EndDate>'" + DateTime.Now + "' and  A_IsAudited is null and U_ID=" + userId + " and moduleName='" + pageinfo.ModuleFlag + "'");
            notauditedcount = Function.GetRows(" XYV_Supply ", "SD_ID", " where  SD_EndDate>'" + DateTime.Now + "' and A_IsAudited=0 and U_ID=" + userId + " and moduleName='" + pageinfo.ModuleFlag + "'");
            // Expired records are counted regardless of audit state.
            datedcount = Function.GetRows("XYV_Supply", "SD_ID", " where SD_EndDate<'" + DateTime.Now + "' and U_ID=" + userId + " and moduleName='" + pageinfo.ModuleFlag + "'");

         
            // The listed rows are always live approved records; infotype and key only narrow this
            // set.
            string str=" where  SD_EndDate>'" + DateTime.Now + "' and A_IsAudited=1 and U_ID=" + userId + " and moduleName='" + pageinfo.ModuleFlag + "'";
          
            int flag;
            // A numeric infotype adds an SD_Flag filter, while "", "all" or any non-numeric value
            // leaves it out.
            if (this.infotype != "" && this.infotype != "all" && int.TryParse(this.infotype, out flag))
            {
                str = str + " and  SD_Flag=" + flag;
            }
            if (this.key != "")
            {
                // Single quotes are doubled so the key stays inside the LIKE literal, turning
                // O'Neil into O''Neil.
                str = str + "  and SD_Title like '%" + this.key.Replace("'", "''") + "%'";
            }
            // PageCount holds the filtered record total here and is passed to SetPagination as
            // that total.
            this.pageinfo.PageCount=Function.GetRows(" XYV_Supply ", "SD_ID", str);
           
            // The pager URL carries ename, infotype and the escaped key so that InitParam's GET
            // path restores the same filter on other pages.
            this.SetPagination(this.pageinfo.PageIndex, this.config.WebURL + "user/supplylist." + this.config.Suffix + "?ename=" + this.pageinfo.ModuleFlag + "&infotype=" + this.infotype + "&key=" + DRALEVIA.Core.Utils.JSEscape(this.key), this.pageinfo.PageCount, this.pageinfo.PageSize);
           
            // Returns the current page of the filtered rows, newest publish date first, keyed on
            // SD_ID.
            this.infolist = Function.GetPages(this.pageinfo.PageSize, this.pageinfo.PageIndex, str, " order by SD_PublishDate desc ", " XYV_Supply ", "SD_ID,SD_title,sd_publishdate,At_Path,S_URL,SD_Flag,SD_IsSupply,SD_ClickNum,isshop,SD_MessageNum,SD_EndDate,SD_Price,PT_Name,P_ID", " SD_ID ");
        }
    }
}
