/*
 * Lists the current user's expired entries of one module, those with IBI_EndTime earlier than now,
 * and lets them be deleted or republished. OnLoad takes the module from the ename query value,
 * defaulting to investment, and handles the posted action. It then calls BindData, which reads
 * filters through InitParam, computes the counts and loads one page. Delete and resend both pass
 * the posted ids through GetOwnedIds first, so only rows whose U_ID matches the logged-in user are
 * touched.
 */
using System;
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Template;

namespace DRALEVIA.Page.user
{
    public class businessdated : UserBasePage
    {
        /// <summary>
        /// One page of expired rows with only the listed columns, newest IBI_PublishDate first, at
        /// most 20 rows.
        /// </summary>
        public DataTable infolist;
        public string PauseCount = "";
        /// <summary>
        /// Either "all" or an IBI_Sign number; BindData filters on it only when it parses as an
        /// int.
        /// </summary>
        protected string infotype = "all";
        public int auditedcount;
        public int notauditedcount;
        public int auditingcount;
        public int datedcount;
        public int SumCount;
        public int summessage;
        protected string key = "";
        /// <summary>
        /// Configuration entry for the current ename; its CName forms the page title.
        /// </summary>
        public DRALEVIA.Configuration.ModuleInfo module;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = "businessinfo();";

            string ModuleFlag = "";
            ModuleFlag = XYRequest.GetQueryString("ename");

            if (ModuleFlag == "")
                ModuleFlag = "investment";

            pageinfo.ModuleFlag = ModuleFlag;

            module = moduleConfig.GetItem(ModuleFlag);
            pageinfo.PageTitle = module.CName + "列表";
            if (pageinfo.IsPost)
            {
                string msg = "";
                string temp = XYRequest.GetFormString("sd_id");
                if (XYRequest.GetFormString("business") == "删除")
                {
                    // Non-owned or non-numeric ids are dropped. If none remain, Delete is not
                    // called and result is -1, so the failure message is shown.
                    temp = GetOwnedIds(temp);
                    int result = temp == "" ? -1 : DeleteEntities(temp);
                    if (result >= 0)
                    {
                        msg = "删除成功！";
                    }
                    else
                    {
                        msg = "删除失败！";
                    }
                    GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/businessdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + msg + "</a>", config.WebURL + "user/businessdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "");
                }
                else if (XYRequest.GetFormString("submit_search") == "查询")
                {

                }
                else if (XYRequest.GetFormString("setadd") == "重发")
                {
                    // For each owned id, the entity is loaded to read UseFulDate, then
                    // IBI_PublishDate is set to now and IBI_EndTime to now plus that many days.
                    // For example, UseFulDate 30 gives an end time 30 days after the resend, which
                    // moves the entry out of this expired list.
                    string IBI_ID = GetOwnedIds(XYRequest.GetFormString("SD_ID"));
                    if (IBI_ID != "")
                    {
                        string[] IBI_IDArr = IBI_ID.Split(',');
                        for (int i = 0; i < IBI_IDArr.Length; i++)
                        {
                            string where = " where IBI_ID=" + IBI_IDArr[i];
                            DRALEVIA.Model.InviteBusinessmanInfo inviteBusiness = new DRALEVIA.Model.InviteBusinessmanInfo();
                            DRALEVIA.Business.InviteBusinessmanInfo IB = new DRALEVIA.Business.InviteBusinessmanInfo();
                            inviteBusiness = IB.GetItem(Convert.ToInt64(IBI_IDArr[i].ToString()));
                            int result = Function.UpdateSD_refurbish("i_InviteBusinessmanInfo", where, "IBI_PublishDate='" + DRALEVIA.Core.Utils.GetDateTime() + "' , IBI_EndTime='" + System.DateTime.Now.AddDays(inviteBusiness.UseFulDate) + "'");

                            if (result >= 0)
                            {
                                msg = "您选择的信息已被重发！";
                            }
                            else
                            {
                                msg = "您选择的信息重发失败！";
                            }
                            GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/businessdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + msg + "</a>", config.WebURL + "user/businessdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "");
                        }
                    }
                }
            }
            BindData();
        }

        private void InitParam()
        {
            // The default is overwritten on both paths by the form or query value, which may be
            // empty; BindData treats empty the same as "all".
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

        public void BindData()
        {
            InitParam();
            // The audited, auditing and not-audited counts cover only entries still running in
            // this module, those with IBI_EndTime at or after now, split by A_IsAudited of 1, null
            // and 0. datedcount covers the expired ones regardless of audit state.
            auditedcount = Function.GetRows(" XYV_InviteBusinessmanInfo ", "IBI_ID", " where  IBI_EndTime>='" + System.DateTime.Now + "' and A_IsAudited=1 and U_ID=" + userinfo.userid + " and ModuleName='" + pageinfo.ModuleFlag + "'");
            auditingcount = Function.GetRows(" XYV_InviteBusinessmanInfo ", "IBI_ID", " where  IBI_EndTime>='" + System.DateTime.Now + "'  and A_IsAudited is null and U_ID=" + userinfo.userid + " and ModuleName='" + pageinfo.ModuleFlag + "'");
            notauditedcount = Function.GetRows(" XYV_InviteBusinessmanInfo ", "IBI_ID", " where IBI_EndTime>='" + System.DateTime.Now + "' and  A_IsAudited=0 and U_ID=" + userinfo.userid + " and ModuleName='" + pageinfo.ModuleFlag + "'");
            datedcount = Function.GetRows("XYV_InviteBusinessmanInfo", "IBI_ID", " where IBI_EndTime<'" + System.DateTime.Now + "' and U_ID=" + userinfo.userid + " and moduleName='" + pageinfo.ModuleFlag + "'");

            // The list uses the same expired condition as datedcount, narrowed by IBI_Sign and by
            // title key when they are given.
            string where = " where IBI_EndTime<'" + System.DateTime.Now + "' and  U_ID=" + userinfo.userid + " and ModuleName='" + pageinfo.ModuleFlag + "'";
            int infoSign;
            if (infotype != "" && infotype != "all" && int.TryParse(infotype, out infoSign))
            {
                where += " and  IBI_Sign=" + infoSign;
            }
            if (key != "")
            {
                where += "  and IBI_Title like '%" + key.Replace("'", "''") + "%'";
            }
            pageinfo.PageCount = Function.GetRows(" XYV_InviteBusinessmanInfo ", "IBI_ID", where);
            // PageCount holds the matching row count. The pagination URL repeats ename, infotype
            // and the escaped key, so paging keeps the same filters; on a GET, InitParam reads
            // them back.
            SetPagination(pageinfo.PageIndex,
            "" + config.WebURL + "user/businessdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "&infotype=" + infotype + "&key=" + DRALEVIA.Core.Utils.JSEscape(key),
            pageinfo.PageCount, pageinfo.PageSize);

            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex,
            where, " order by IBI_PublishDate desc ",
            " XYV_InviteBusinessmanInfo ", "At_Path,S_URL,IBI_Title,IBI_Sign,IBI_ID,IBI_PublishDate,IBI_Pause,IBI_ClickNum,IBI_MessageNum,IT_ID,IBI_ClickNum,IBI_EndTime,IT_Name", " IBI_ID ");
        }

        /// <summary>
        /// SetPause and SetIsPause differ only in the flag they pass to UpdateEntityState, false
        /// and true, for the same comma-separated id list.
        /// </summary>
        public int SetPause(string IBI_ID_Scope)
        {
            DRALEVIA.Business.InviteBusinessmanInfo infoBusiness = new DRALEVIA.Business.InviteBusinessmanInfo();
            return infoBusiness.UpdateEntityState(false, IBI_ID_Scope);
        }

        private int SetIsPause(string IBI_ID_Scope)
        {
            DRALEVIA.Business.InviteBusinessmanInfo infoBusiness = new DRALEVIA.Business.InviteBusinessmanInfo();
            return infoBusiness.UpdateEntityState(true, IBI_ID_Scope);
        }

        /// <summary>
        /// Splits the comma list and trims each part. It keeps the parts that parse as long and
        /// match a row with this user's U_ID, then rejoins them. For example, "7, abc,9" where only
        /// 7 belongs to the user returns "7". Each id costs one count query, and an empty input
        /// returns an empty string.
        /// </summary>
        private string GetOwnedIds(string IBI_ID_Scope)
        {
            string owned = "";
            foreach (string id in IBI_ID_Scope.Split(','))
            {
                long idValue;
                if (long.TryParse(id.Trim(), out idValue) && Function.GetRows("XYV_InviteBusinessmanInfo", "IBI_ID", " where IBI_ID=" + idValue + " and U_ID=" + userinfo.userid) > 0)
                {
                    owned += (owned == "" ? "" : ",") + idValue;
                }
            }
            return owned;
        }

        /// <summary>
        /// Passes the comma-separated ids straight to the business Delete; the caller here supplies
        /// only ids already filtered by GetOwnedIds.
        /// </summary>
        public int DeleteEntities(string IBI_ID_Scope)
        {
                DRALEVIA.Business.InviteBusinessmanInfo infoBusiness = new DRALEVIA.Business.InviteBusinessmanInfo();
                return infoBusiness.Delete(IBI_ID_Scope);
        }
    }
}
