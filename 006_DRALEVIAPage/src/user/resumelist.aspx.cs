/*
 * Shows the resumes received for one job post, chosen by the "ei_id" query value, eight per page,
 * and deletes selected resumes on a post. OnLoad sends a GET to GetList and a post to DelData.
 * Each of the three methods records an exception's message in the pageinfo error fields, turning
 * line breaks into <br/>, and then rethrows it. After a delete that removes rows, DelData calls
 * GetList, so the list for the same ei_id is rebuilt in the same request.
 */
namespace DRALEVIA.Page.user
{
    using System;
    using System.Data;
    using System.Web;
    using DRALEVIA.Template;
    using DRALEVIA.Core;
    using DRALEVIA.Business;

    public class resumelist : UserBasePage
    {
        public int count;
        public DataTable infolist;
        // 原为静态字段，只在类型初始化时（第一次删除时的请求）读一次 ei_id，以后各次删除都链接到那条招聘信息
        public static long EID { get { return MyConvert.GetInt64(XYRequest.GetQueryString("ei_id")); } }
        public string el_name = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "简历列表";
            pageinfo.OnLoadEvents = " inviteinfo();";
            try
            {
                if (!pageinfo.IsPost)
                {
                    GetList();
                }
                else
                {
                    DelData();
                }
            }
            catch (Exception ex)
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = ex.Message.Replace("\n", "<br/>");
                pageinfo.MsgboxURL = "user.aspx";
                throw ex;
            }
        }
        public void GetList()//获取应聘简历列表
        {
            try
            {
                // The post is listed only when ei_id is present and OwnIds, checking
                // i_Engageinfo.EI_ID, returns a non-empty result for it.
                if (XYRequest.GetQueryString("ei_id").ToString() != "" && OwnIds(XYRequest.GetQueryString("ei_id"), "i_Engageinfo", "EI_ID") != "")
                {
                    Engageinfo bll_el = new Engageinfo();
                    Model.Engageinfo model_el = new Model.Engageinfo();
                    // A value that is not a whole number makes Convert.ToInt64 throw, and the
                    // catch below turns that into an error message.
                    long MainID = Convert.ToInt64(XYRequest.GetQueryString("ei_id").ToString());
                    model_el = bll_el.GetItem(MainID);
                    string sWhere = "  where EI_ID=" + MainID.ToString();
                    Resume bll = new Resume();
                    // The count uses the same sWhere as the page fetch, so the pager total matches
                    // the rows shown.
                    count = Function.GetRows(" XYV_JobResume ", " ER_ID ", sWhere);
                    el_name = model_el.PostName;
                    pageinfo.PageSize = 8;
                    pageinfo.TotalRecord = count;
                    pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
                    SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/resumelist." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);
                    infolist = bll.GetDataTable(pageinfo.PageSize, pageinfo.PageIndex, sWhere, " order by ER_ID desc ", " XYV_JobResume ", " * ", " ER_ID ");
                }
                else
                {
                    // This branch covers a missing ei_id and one that OwnIds rejects.
                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = "没有选择记录，无法进行操作。";
                }
            }
            catch (Exception ex)
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = ex.Message.Replace("\n", "<br/>");
                pageinfo.MsgboxURL = "user." + config.Suffix + "";
                throw ex;
            }
        }

        public void DelData()//批量删除简历
        {
            try
            {
                // The posted ids are normalized first and then filtered through OwnIds against
                // XYV_JobResume with the extra CompanyID column. An empty result skips the delete
                // and sets no message.
                string ids = OwnIds(ToIdList(XYRequest.GetFormString("SD_ID")), "XYV_JobResume", "ER_ID", "CompanyID");
                if (ids != "")
                {
                    Resume bll = new Resume();
                    int flag = bll.Deletes(ids);
                    // Success requires Resume.Deletes to report at least one deleted row.
                    if (flag > 0)
                    {
                        pageinfo.PageError = 1;
                        pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/resumelist." + config.Suffix + "?ei_id=" + EID + "\">删除成功，2秒钟自动跳转如果没有跳转请点此处！</a>";
                        // The meta refresh goes to engagelist after two seconds, while the link
                        // and MsgboxURL return to this list with the same ei_id.
                        pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/engagelist." + config.Suffix + "\"> ";
                        pageinfo.MsgboxURL = "" + config.WebURL + "user/resumelist." + config.Suffix + "?ei_id=" + EID.ToString() + "";
                        GetList();
                    }
                    else
                    {
                        pageinfo.PageError = 1;
                        pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/resumelist." + config.Suffix + "?ei_id=" + EID.ToString() + "\">删除失败，2秒钟自动跳转如果没有跳转请点此处！</a>";
                        pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/engagelist." + config.Suffix + "\"> ";
                        pageinfo.MsgboxURL = "" + config.WebURL + "user/resumelist." + config.Suffix + "?ei_id=" + EID.ToString() + "";
                    }
                }
            }
            catch (Exception ex)
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = ex.Message.Replace("\n", "<br/>");
                pageinfo.MsgboxURL = "user." + config.Suffix + "";
                throw ex;
            }
        }

        /// <summary>
        /// Same normalization as elsewhere: trimmed pieces are parsed as longs, and any unparsable
        /// piece empties the whole list.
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
