/*
 * Lists the signed-in user's expired entries (end time earlier than now) for a service-type module
 * chosen by the "ename" query value, defaulting to "service". A GET request only binds the list; a
 * post is dispatched on the submitted button text to delete, repost or search. Delete and repost
 * act only on the IDs OwnIds returns for the posted SD_ID value. BindData calls InitParam to read
 * the filter and page index, counts the user's entries per audit state for the tabs, then builds
 * the expired-entry filter, pagination and the current page of rows.
 */
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Plugin.DZ;
using DRALEVIA.Core;
using DRALEVIA.Page.user;
using DRALEVIA.Model;

using System;
using System.Web;
using System.Data;

using System.Data.SqlClient;
using System.Resources;
using DRALEVIA.Template;


namespace DRALEVIA.Page.user
{
    public class servicelistdated : UserBasePage
    {
        /// <summary>
        /// "all" or any non-numeric value adds no S_Flag filter in BindData.
        /// </summary>
        protected string infotype = "all";
        protected string key = "";

        public DataTable infolist;
        /// <summary>
        /// The first three count entries not yet expired by audit flag (1, null, 0); datedcount
        /// counts expired entries.
        /// </summary>
        public int auditedcount, notauditedcount, auditingcount, datedcount;
        private string[] ids;
        public ModuleInfo module;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = "businessinfo();";
            string ename = "";
            ename = XYRequest.GetQueryString("ename");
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
                string message = "";// 操作提示消息

                //功能1：信息删除
                if (XYRequest.GetFormString("surrogate") == "删除")
                {
                    string ID = OwnIds(XYRequest.GetFormString("SD_ID"), "XYV_ServiceInfo", "S_ID");
                    // When OwnIds returns an empty string nothing is deleted and no data is bound
                    // for this request.
                    if (ID != "")
                    {
                        int i = 0;


                        i = new ServiceInfo().Deletes(ID);
                        // Deletes returning zero or more counts as success; a negative result is
                        // reported as failure.
                        if (i >= 0)
                        {
                            message = "删除成功！";
                        }
                        else
                        {
                            message = "删除失败！";
                        }

                        GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/servicelistdated." + config.Suffix + "?ename="
                + pageinfo.ModuleFlag + "\">" + message + "</a>", config.WebURL + "user/servicelistdated." + config.Suffix + "?ename="
                + pageinfo.ModuleFlag + "");
                        BindData();
                        return;
                    }
                }
                    //功能2：信息重发
                else if (XYRequest.GetFormString("setadd") == "重发")
                {
                    string ID = OwnIds(XYRequest.GetFormString("SD_ID"), "XYV_ServiceInfo", "S_ID");
                    if (ID != "")
                    {
                        // IDs arrive comma-separated and each is reposted on its own.
                        string[] ID1 = ID.Split(',');
                        int list = ID1.Length;
                        for (int i = 0; i < ID1.Length; i++)
                        {
                            string j = " where S_ID=" + ID1[i];
                            ServiecInfo si = new ServiecInfo();
                            // Each record is reloaded to read its UseFulDate, the number of days
                            // the reposted entry stays valid.
                            si = new ServiceInfo().GetItem(Convert.ToInt64(ID1[i].ToString()));
                            // Repost moves the add time to now and the end time to now plus
                            // UseFulDate days, e.g. 30 days puts it back among live entries for a
                            // month; message is overwritten per item, so only the last result is
                            // shown.
                            int listline = Function.UpdateSD_refurbish("i_ServiceInfo", j, "S_AddTime='" + Utils.GetDateTime() + "' ,S_EndTime='" + DateTime.Now.AddDays(si.UseFulDate) + "'");
                            if (listline >= 0)
                            {
                                message = "您选择的信息已被重发！";
                            }
                            else
                            {
                                message = "您选择的信息重发失败！";
                            }
                        }
                        // 各条处理完后显示消息（消息框结束本次请求）
                        GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/servicelistdated." + config.Suffix + "?ename="
                + pageinfo.ModuleFlag + "\">" + message + "</a>", config.WebURL + "user/servicelistdated." + config.Suffix + "?ename="
                + pageinfo.ModuleFlag + "");
                    }
                    BindData();
                    return;
                }
                else if (XYRequest.GetFormString("submit_search") == "查询")
                {
                    BindData();
                }
            }
        }
        /// <summary>
        ///     初始化必要参数
        /// </summary>
        private void InitParam()
        {


            infotype = "all";


            // A post means the filter may have changed, so paging restarts at page 1.
            if (XYRequest.IsPost())
            {

                infotype = XYRequest.GetFormString("infotype");
                key = XYRequest.GetFormString("key").Trim();


                //加载时请求页面只有一页
                pageinfo.PageIndex = 1;
            }
            else
            {

                //首次加载，请求URL中的PageIndex参数
                pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);



                // A GET reads the filter from the query string that the pagination links carry;
                // key was JSEscape'd there, so it is unescaped here.
                infotype = XYRequest.GetQueryString("infotype");

                key = Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
            }


            //设置站点页面显示行数
            pageinfo.PageSize = 20;
        }


        public void BindData()
        {
            InitParam();
            // Single quotes are doubled because the module name is placed inside a SQL string
            // literal.
            string moduleName = pageinfo.ModuleFlag.Replace("'", "''");
            auditedcount = Function.GetRows(" XYV_ServiceInfo ", "S_ID", " where S_EndTime>'" + DateTime.Now + "' and A_IsAudited=1 and U_ID=" + userinfo.userid + " and moduleName='" + moduleName + "'");
            auditingcount = Function.GetRows(" XYV_ServiceInfo ", "S_ID", " where S_EndTime>'" + DateTime.Now + "' and A_IsAudited is null and U_ID=" + userinfo.userid + " and moduleName='" + moduleName + "'");
            notauditedcount = Function.GetRows(" XYV_ServiceInfo ", "S_ID", " where S_EndTime>'" + DateTime.Now + "' and A_IsAudited=0 and U_ID=" + userinfo.userid + " and moduleName='" + moduleName + "'");
            datedcount = Function.GetRows(" XYV_ServiceInfo", "S_ID", " where S_EndTime<'" + DateTime.Now + "' and U_ID=" + userinfo.userid + " and moduleName='" + moduleName + "'");

            // The listing is limited to this user's expired entries in the current module.
            string whereSql = " where S_EndTime<'" + DateTime.Now + "' and U_ID=" + userinfo.userid + " and moduleName='" + moduleName + "'";

            //信息类型
            int flag;
            if (infotype != "" && infotype != "all" && int.TryParse(infotype, out flag))
            {
                whereSql += " and " + " S_Flag=" + flag;
            }

            //查询关键词
            if (key != "")
            {
                // The keyword matches anywhere in the title, with single quotes doubled for the
                // SQL literal.
                whereSql += "  and S_Title like '%" + key.Replace("'", "''") + "%'";
            }

            //获取总行数
            pageinfo.PageCount = Function.GetRows(" XYV_ServiceInfo ", "S_ID", whereSql);

            //设置分页
            SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/servicelistdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "&infotype=" + infotype + "&key="
                + Utils.JSEscape(key) + "", pageinfo.PageCount, pageinfo.PageSize);



            //获取页数据
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, whereSql, " order by S_AddTime desc ", " XYV_ServiceInfo ", "At_Path,S_URL,S_Title,S_ID,S_Flag,S_AddTime,S_Pause,S_ClickNum,S_MessageNum,ST_ID,S_EndTime,ST_Name", " S_ID ");

        }
    }
}
