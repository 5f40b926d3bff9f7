/*
 * Lists the logged-in user's own service entries for the module named by the "ename" query value,
 * and runs bulk actions on entries selected in the form. A GET request, or a post from the search
 * button, calls BindData. BindData reads the filter through InitParam, counts the user's entries
 * by audit and expiry state, and loads one page of rows into infolist. Other posts are dispatched
 * on the text of the "surrogate" button: delete, pause, enable or refresh. Each action reads
 * comma-separated ids from SD_ID and ends by showing a message box that links back to this list
 * with the same ename. The actions share the pageinfo, userinfo, module and ids fields.
 */
using System;

using System.Data;

using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;

namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 个人中心信息列表
    /// </summary>
    public class surrogatelist : UserBasePage
    {
        /// <summary>
        /// One page of rows from XYV_ServiceInfo with the columns named in BindData, newest
        /// S_AddTime first.
        /// </summary>
        public DataTable infolist;
        /// <summary>
        /// These counts cover only the current user and module. The audited, not-audited and
        /// auditing counts match AuditingState 1, 0 and null, and only for entries whose S_EndTime
        /// is still after now; datedcount counts expired entries whatever their state.
        /// </summary>
        public int auditedcount;
        public int notauditedcount;
        public int auditingcount;
        public int datedcount;

        /// <summary>
        /// An empty value or "all" adds no S_Flag filter; any other value is converted to Int64 and
        /// matched against S_Flag.
        /// </summary>
        protected string infotype = "all";
        protected string key = "";
        /// <summary>
        /// Filled from the split SD_ID value by the pause, enable and refresh branches during one
        /// request.
        /// </summary>
        private string[] ids;

        protected string infoimg = "";

        protected ModuleInfo module;
        /// <summary>
        /// Sets the module and title first, because both the actions and BindData read
        /// pageinfo.ModuleFlag.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            pageinfo.OnLoadEvents = "businessinfo();";

            string strmodule = "";
            strmodule = XYRequest.GetQueryString("ename");

            // A missing or empty ename falls back to the "service" module.
            if (strmodule == "")
            {
                strmodule = "service";
            }
            pageinfo.ModuleFlag = strmodule;

            module = moduleConfig.GetItem(strmodule);
            // The title uses the configured module's CName, so ename must name an item known to
            // moduleConfig.
            pageinfo.PageTitle = module.CName + "列表";

            // Posts are told apart only by the text of the pressed button, so changing a button
            // label in the markup breaks its branch here.
            if (!XYRequest.IsPost())
            {
                BindData();
            }
            else
            {
                //删除
                string message = "";
                if (XYRequest.GetFormString("surrogate") == "删除")
                {
                    string infoid = "";
                    infoid = XYRequest.GetFormString("SD_ID");
                    if (infoid != "")
                    {
                        // The submitted ids go through OwnIds against S_ID of XYV_ServiceInfo. An
                        // empty result skips Deletes and sets result to -1, which shows the
                        // failure message.
                        string ownedids = OwnIds(infoid, "XYV_ServiceInfo", "S_ID");
                        int result = ownedids != "" ? new ServiceInfo().Deletes(ownedids) : -1;
                        if (result >= 0)
                        {
                            message = "删除成功！";
                        }
                        else
                        {
                            message = "删除失败！";
                        }
                        GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/surrogatelist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + message + "</a>",
                           "" + config.WebURL + "user/surrogatelist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "");
                        BindData();
                    }
                }
                // 查询
                else if (XYRequest.GetFormString("submit_search") == "查询")
                {
                    BindData();
                }
                // 暂停
                else if (XYRequest.GetFormString("surrogate") == "暂停")
                {
                    string infoid = "";
                    infoid = XYRequest.GetFormString("SD_ID");
                    if (infoid != "")
                    {
                        // message is overwritten for each id, so only the last id's outcome is
                        // shown. For example, with "5,7", where 5 passes the check and 7 does not,
                        // the user sees the "not audited" message.
                        ids = infoid.ToString().Split(',');

                        for (int i = 0; i < ids.Length; i++)
                        {
                            // Pausing needs a row owned by this user with A_IsAudited=1. It then
                            // writes S_Pause=0 to i_ServiceInfo, and any result of 0 or more
                            // counts as success.
                            DataTable dtAuditing = Function.GetDataTable(" where A_IsAudited=1 and U_ID=" + userinfo.userid + " and S_ID=" + MyConvert.GetInt64(ids[i].ToString()), "", "XYV_ServiceInfo");
                            if (dtAuditing.Rows.Count > 0)
                            {
                                int result = Function.UpdateSD_Pause("i_ServiceInfo", " where  S_ID=" + MyConvert.GetInt64(ids[i].ToString()), " S_Pause=0 ");

                                if (result >= 0)
                                {
                                    message = "您选择的信息已被暂停！";
                                }
                                else
                                {
                                    message = "您选择的信息暂停失败！";
                                }
                            }
                            else
                            {
                                message = "没有通过审核的信息是不能暂停的！";
                            }
                        }
                        // 各条处理完后显示消息（消息框结束本次请求）
                        GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/surrogatelist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + message + "</a>",
                           "" + config.WebURL + "user/surrogatelist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "");
                        BindData();
                    }
                }
                //启用
                else if (XYRequest.GetFormString("surrogate") == "启用")
                {
                    string infoid = "";
                    infoid = XYRequest.GetFormString("SD_ID");
                    if (infoid != "")
                    {
                        ids = infoid.ToString().Split(',');
                        for (int i = 0; i < ids.Length; i++)
                        {
                            // Enabling checks auditingstate=1 instead, and writes S_Pause=1.
                            DataTable dtAuditing = Function.GetDataTable(" where auditingstate=1 and U_ID=" + userinfo.userid + " and S_ID=" + MyConvert.GetInt64(ids[i].ToString()), "", "XYV_ServiceInfo");
                            if (dtAuditing.Rows.Count > 0)
                            {
                                int result = Function.UpdateSD_Pause("i_ServiceInfo", " where  S_ID=" + MyConvert.GetInt64(ids[i].ToString()), " S_Pause=1 ");
                                if (result >= 0)
                                {
                                    message = "您选择的信息已被启用！";
                                }
                                else
                                {
                                    message = "您选择的信息启用失败！";
                                }
                            }
                            else
                            {
                                message = "没有通过审核的信息是不能启用的！";
                            }
                        }
                        // 各条处理完后显示消息（消息框结束本次请求）
                        GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/surrogatelist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + message + "</a>",
                            "" + config.WebURL + "user/surrogatelist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "");
                        BindData();
                    }

                }
                else if (XYRequest.GetFormString("surrogate") == "刷新")
                {
                    // 取出登录用户刷新权限
                    // 如果刷新达到最大值则不允许进行刷新
                    // 刷新的条数不允许大于刷新权限的条数
                    UserRegInfo UserGradeInfo = new UserRegInfo();
                    UserReg userGradeBll = new UserReg();
                    UserGradeInfo = userGradeBll.GetItem(userinfo.userid);
                    // A refresh quota of 0 rejects the request before any ids are read.
                    if (UserGradeInfo.GradePopedomInfo.UGP_RefubishNum.ToString() == "0")
                    {
                        GotoPage("<a href=\"" + config.WebURL + "user/surrogatelist." + config.Suffix + "\">当前用户不能刷新信息</a>");
                        return;
                    }
                    // 提交的信息Id        
                    string infoid = "";
                    infoid = XYRequest.GetFormString("SD_ID");
                    // 判断提交过来的值是否多个
                    int RefubishCount = 0;
                    if (infoid != "")
                    {
                        ids = infoid.ToString().Split(',');
                        // The number of submitted ids is checked against the quota. For example,
                        // with a quota of 3 and "1,2,3,4" submitted, 4 > 3, so nothing is
                        // refreshed.
                        RefubishCount = ids.Length;
                        // 如果刷新的个数 大于 该用户的刷新权限
                        if (RefubishCount > UserGradeInfo.GradePopedomInfo.UGP_RefubishNum)
                        {
                            GotoPage("<a href=\"" + config.WebURL + "user/surrogatelist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">该用户一次只能刷新" + UserGradeInfo.GradePopedomInfo.UGP_RefubishNum.ToString() + "条记录！</a>");
                        }
                        else
                        {
                            //如果刷新的个数 不大于 该用户的刷新权限 则对提交的信息进行刷新操作
                            ServiceInfo serviceinfo = new ServiceInfo();
                            // Builds an HTML table with one row per id: the title comes from
                            // ServiceInfo.GetItem cast to BaseInfo, and the text returned by
                            // RefreshInfo is shown beside it.
                            message = "<table border=0 width=80%>";

                            message += "<tr bgcolor=#eeeeee><th width=40%>信息名称</th><th width=60%>刷新结果</th></tr>";
                            for (int i = 0; i < RefubishCount; i++)
                            {
                                long Id = MyConvert.GetInt64(ids[i].ToString());
                                string result = Business.XYInfo.RefreshInfo(DRALEVIA.Model.InfoType.Service, pageinfo.ModuleFlag, userinfo.userid, Id);

                                message += "<tr><td>" + ((BaseInfo)serviceinfo.GetItem(Id)).Title + "</td><td>" + result + "</td></tr>";
                            }
                            message += "</table><br/>";

                            GotoMsgBoxPage(message, 10, "" + config.WebURL + "user/surrogatelist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "");
                        }
                        BindData();
                    }
                }
            }
        }



        #region 初始化参数
        /// <summary>
        /// On a post the filter comes from form fields and the page resets to 1, because a new
        /// filter may have fewer pages. On a GET it comes from the query string; the key is
        /// unescaped with JSunescape to undo the JSEscape used in the pagination links.
        /// </summary>
        private void InitParam()
        {
            this.infotype = "all";

            if (XYRequest.IsPost())
            {

                this.infotype = XYRequest.GetFormString("infotype");
                this.key = XYRequest.GetFormString("key").Trim();
                //状态不同则初始页
                pageinfo.PageIndex = 1;
            }
            else
            {
                // PageIndex defaults to 1 when it is absent from the query string.
                pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
                this.infotype = XYRequest.GetQueryString("infotype");
                this.key = Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
            }
            // The page size is fixed at 20 rows per page.
            pageinfo.PageSize = 20;           //每页显示的记录条数

        }
        #endregion


        /// <summary>
        /// 根据条件展现数据
        /// </summary>
        public void BindData()
        {
            InitParam();

            // DateTime.Now is concatenated into the SQL, so its text uses the current culture's
            // date format, and the database must parse that text.
            this.auditedcount = Function.GetRows(" XYV_ServiceInfo ", "S_ID", " where S_EndTime>'" + System.DateTime.Now + "' and AuditingState=1 and U_ID=" + userinfo.userid + " and moduleName='" + pageinfo.ModuleFlag + "'");
            this.auditingcount = Function.GetRows(" XYV_ServiceInfo ", "S_ID", " where S_EndTime>'" + System.DateTime.Now + "' and AuditingState is null and U_ID=" + userinfo.userid + " and moduleName='" + pageinfo.ModuleFlag + "'");
            this.notauditedcount = Function.GetRows(" XYV_ServiceInfo ", "S_ID", " where S_EndTime>'" + System.DateTime.Now + "' and AuditingState=0 and U_ID=" + userinfo.userid + " and moduleName='" + pageinfo.ModuleFlag + "'");
            this.datedcount = Function.GetRows("XYV_ServiceInfo", "S_ID", " where S_EndTime<'" + System.DateTime.Now + "' and U_ID=" + userinfo.userid + " and moduleName='" + pageinfo.ModuleFlag + "'");

            // The list itself shows only unexpired entries with AuditingState=1; the type and key
            // filters are appended to this clause.
            string SQLwhere = " where S_EndTime>'" + System.DateTime.Now + "' and AuditingState=1 and U_ID=" + userinfo.userid + " and moduleName='" + pageinfo.ModuleFlag + "'";

            if (infotype != "" && infotype != "all")
            {
                SQLwhere = SQLwhere + " and  S_Flag=" + MyConvert.GetInt64(infotype);
            }

            if (key != "")
            {
                // Single quotes in the key are doubled before it goes into the LIKE pattern; for
                // example, O'Neil becomes O''Neil.
                SQLwhere = SQLwhere + "  and S_Title like '%" + key.Replace("'", "''") + "%'";
            }

            // PageCount receives the total row count from GetRows. SetPagination then gets that
            // total together with PageSize.
            pageinfo.PageCount = Function.GetRows(" XYV_ServiceInfo ", "S_ID", SQLwhere);

            // The link carries ename, infotype and the escaped key, so the GET branch of InitParam
            // rebuilds the same filter on later pages.
            this.SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/surrogatelist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "&infotype=" + infotype + "&key=" + Utils.JSEscape(key), pageinfo.PageCount, pageinfo.PageSize);

            // Fetches the requested page with S_ID as the key column, newest entries first.
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, SQLwhere, " order by S_AddTime desc ", 
                " XYV_ServiceInfo ", "S_Title,S_ID,S_Flag,S_AddTime,S_Pause,S_ClickNum,S_MessageNum,ST_ID,S_EndTime,ST_Name", " S_ID ");
        }


        /// <summary>
        /// 获取图片展示链接
        /// </summary>
        /// <param name="strInfoId"></param>
        /// <returns></returns>
        protected string GetInfoImgHref(string strInfoId)
        {
            // Converts the id text to Int64 and calls the overload with the table name
            // i_serviceinfo.
            long InfoId = MyConvert.GetInt64(strInfoId);
            return this.GetInfoImgHref("i_serviceinfo", InfoId);
        }
    }
}
