/*
 * Runs the user's certificate list page. Each load sets the page title and tab, acts on any posted
 * delete or visibility change for the comma-separated IDs in the sd_id form field, and then binds
 * one page of the current user's certificates. Post actions run before BindData, so the listing
 * already shows their effect. Deletes and Update both call IsOwnCertificates first, which requires
 * every listed ID to belong to the logged-in user.
 */
using System;
using System.Data;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
namespace DRALEVIA.Page.user
{
    public class certificatelist : UserBasePage
    {
        /// <summary>
        /// Holds the current page of certificate rows, filled by BindData; it stays null until
        /// BindData runs.
        /// </summary>
        public DataTable infolist = null;
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "企业证书管理";
            pageinfo.TabName = "U_Certificate";
            pageinfo.OnLoadEvents = "basicinfo();";
            if (XYRequest.IsPost())
            {
                #region Post处理
                string sd_ids = XYRequest.GetFormString("sd_id");
                // The isDelete and isSetPause flags are checked separately, so a single post can
                // both delete and change visibility, with the delete running first.
                if (XYRequest.GetFormString("isDelete").ToString() == "Delete")
                {
                    Deletes(sd_ids);
                }
                if (XYRequest.GetFormString("isSetPause").ToString() == "notopen")
                {
                    Update(sd_ids, false);
                }
                else if (XYRequest.GetFormString("isSetPause").ToString() == "open")
                {
                    Update(sd_ids, true);
                }
                #endregion
            }
            BindData();
        }
        /// <summary>
        /// 数据绑定
        /// </summary>
        public void BindData()
        {

            // Every query is limited to the logged-in user's rows.
            string where = "  where U_ID=" + userinfo.userid;

            // txttype goes through Convert.ToInt32, so only an integer reaches the SQL text, and a
            // non-numeric value throws instead.
            if (XYRequest.GetFormString("txttype") != "")
            {
                where = where + " and CE_Type=" + Convert.ToInt32(XYRequest.GetFormString("txttype")) + "";
            }

            pageinfo.TotalRecord = Function.GetRows(" XYV_Certificate ", "CE_ID", where);
            pageinfo.PageSize = 10;
            // Falls back to page 1 when PageIndex is absent.
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            SetPagination(pageinfo.PageIndex, config.WebURL + "user/certificatelist." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);
            // Rows are ordered newest first, with CE_ID passed as the key column.
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, where, " order by CE_Addtime desc ", " XYV_Certificate ", "*", " CE_ID ");

        }
        /// <summary>
        /// 设置证书是否公开
        /// </summary>
        /// <param name="CE_IDS"></param>
        /// <param name="isopen"></param>
        public void Update(string CE_IDS, bool isopen)
        {
            Certificate certf = new Certificate();
            // The IDs must be digits separated by single commas, such as "3,17,42". A value like
            // "3,,4" or " 3" fails the check, and nothing is updated.
            if (CE_IDS.ToString() != "" && System.Text.RegularExpressions.Regex.IsMatch(CE_IDS, @"^\d+(,\d+)*$") && IsOwnCertificates(CE_IDS))
            {
                if (isopen)
                {
                    Function.UpdateSD_Pause("u_Certificate", "  where CE_ID in (" + CE_IDS + ")", " CE_Isopen=1 ");
                }
                else
                {
                    Function.UpdateSD_Pause("u_Certificate", "  where CE_ID in (" + CE_IDS + ")", " CE_Isopen=0 ");
                }
            }
        }
        private bool IsOwnCertificates(string ids)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(ids, @"^\d+(,\d+)*$"))
            {
                return false;
            }
            // The set removes duplicate IDs, because the SQL IN clause matches each row only once.
            // For "5,5,9" owned by the user, the set count is 2 and the row count is also 2.
            System.Collections.Generic.HashSet<long> set = new System.Collections.Generic.HashSet<long>();
            foreach (string id in ids.Split(','))
            {
                long value;
                // Digits that overflow a long fail here even though the pattern matched.
                if (!long.TryParse(id, out value))
                {
                    return false;
                }
                set.Add(value);
            }
            string where = "  where U_ID=" + userinfo.userid + " and CE_ID in (" + ids + ")";
            // If any ID is missing or belongs to another user, the row count falls below the set
            // count and the method returns false.
            return Function.GetRows(" XYV_Certificate ", "CE_ID", where) == set.Count;
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="CE_IDS">证书的编号</param>
        public void Deletes(string CE_IDS)
        {
            Certificate cert = new Certificate();
            if (CE_IDS.ToString() != "" && IsOwnCertificates(CE_IDS))
            {
                int ret = 0;
                ret = cert.Deletes(CE_IDS);
                // Any non-negative return value, including zero, takes the success path.
                if (ret >= 0)
                {
                    // 删除以后更新用户完善度
                    long userid = userinfo.userid;
                    int result = new UserReg().UpdateUserPerfectPercent(userid);
                    if (result > 0)
                    {
                        pageinfo.PageError = 1;
                    }
                    pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/certificatelist." + config.Suffix + "\">删除成功，2秒钟自动跳转如果没有跳转请点此处！</a>";
                    // The added meta refresh sends the browser back to the list after 2 seconds,
                    // and the link covers browsers that don't follow it.
                    pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/certificatelist." + config.Suffix + "\"> ";
                }
                else
                {
                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/certificatelist." + config.Suffix + "\">删除失败，2秒钟自动跳转如果没有跳转请点此处！</a>";
                    pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/certificatelist." + config.Suffix + "\"> ";
                }
            }
        }
    }
}
