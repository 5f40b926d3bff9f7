/*
 * Shows the signed-in user's job postings as a paged list and handles the list's bulk actions. A
 * postback carries a comma-separated list of selected ids, and the pressed button chooses what
 * happens: delete, enable, pause or refresh. Enable and pause only touch approved posts owned by
 * the user. Refresh is capped by a per-grade limit and reports each post's outcome in an HTML
 * table. Each action shows a message page and then calls BindData, which rebuilds the paged list
 * from the user id and an optional active or paused filter.
 */
using System;
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Template;
using DRALEVIA.Model;
using DRALEVIA.Business;

namespace DRALEVIA.Page.user
{
    public class engagelist : UserBasePage
    {
        /// <summary>
        /// Current page of the user's postings, filled by BindData for the page template to render.
        /// </summary>
        public DataTable infolist = null;
        public string estate = "";
        /// <summary>
        /// Shared scratch array for the split SD_ID form value; the enable, pause and refresh
        /// branches each fill it before looping.
        /// </summary>
        private string[] sds;
        public int count = 0;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "招聘信息列表";
            pageinfo.OnLoadEvents = "inviteinfo();";
            // Postbacks are routed by button value: the "engage" field selects delete, enable or
            // pause, and the separate "refurbish" field selects refresh.
            if (XYRequest.IsPost())
            {
                string strMsg = "";
                //删除选定的记录
                if (DRALEVIA.Core.XYRequest.GetFormString("engage") == "删除")
                {
                    string ei_id = XYRequest.GetFormString("SD_ID");
                    // OwnIds is given the view and key column to reduce the posted id list before
                    // deletion; an empty result leads to the "no record selected" page.
                    ei_id = OwnIds(ei_id, "XYV_Engageinfo", "EI_ID");
                    if (ei_id != "")
                    {
                        Engageinfo ei = new Engageinfo();
                        int flag = 0;
                        // Delete's result counts as success at zero or above; only a negative
                        // value is reported as failure.
                        flag = ei.Delete(ei_id);
                        if (flag >= 0)
                        {
                            strMsg = "删除成功！";
                        }
                        else
                        {
                            strMsg = "删除失败！";
                        }
                        GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/engagelist." + config.Suffix + "\">" + strMsg + "</a>",
                        config.WebURL + "user/engagelist." + config.Suffix);
                    }
                    else
                    {
                        GotoPage("没有选择记录，无法进行操作。");
                    }
                    //重新绑定数据
                    BindData();
                    return;
                }
                else if (DRALEVIA.Core.XYRequest.GetFormString("engage") == "启用")
                {
                    string ei_id = DRALEVIA.Core.XYRequest.GetFormString("SD_ID");
                    if (ei_id != "")//启用选定记录
                    {
                        sds = ei_id.ToString().Split(',');
                        for (int i = 0; i < sds.Length; i++)
                        {
                            // A row is found only if the post is approved (AuditingState=1) and
                            // belongs to the current user; other ids are not updated and set the
                            // "not approved" message instead.
                            DataTable Dttest = DRALEVIA.Core.Function.GetDataTable(" where AuditingState=1 and U_ID=" + userinfo.userid + " and EI_ID=" + DRALEVIA.Core.MyConvert.GetInt64(sds[i].ToString()), "", "XYV_Engageinfo");
                            if (Dttest.Rows.Count > 0)
                            {
                                int flag = 0;
                                // EI_Puach=1 marks the post active; the pause branch writes 0 to
                                // the same column.
                                flag = DRALEVIA.Core.Function.UpdateSD_Pause("i_engageinfo", " where EI_ID=" + DRALEVIA.Core.MyConvert.GetInt64(sds[i].ToString()), " EI_Puach=1 ");
                                if (flag >= 0)
                                {
                                    // strMsg is overwritten on every pass, so the message box
                                    // reports only the last id: for "5,7" with 5 approved and 7
                                    // not, the user sees the not-approved text although 5 was
                                    // enabled.
                                    strMsg = "您选择的信息已被启用！";
                                }
                                else
                                {
                                    strMsg = "您选择的信息启用失败！";
                                }
                            }
                            else
                            {
                                strMsg = "没有通过审核的信息是不能取消暂停的！";
                            }
                        }
                        // 各条处理完后显示消息（消息框结束本次请求）
                        GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/engagelist." + config.Suffix + "\">" + strMsg + "</a>",
                        config.WebURL + "user/engagelist." + config.Suffix);
                        BindData();
                        return;
                    }
                    // Reached only when no id was posted, so the list is simply rebound.
                    BindData();
                }
                //暂停信息
                else if (DRALEVIA.Core.XYRequest.GetFormString("engage") == "暂停")
                {
                    string ei_id = XYRequest.GetFormString("SD_ID");
                    if (ei_id != "")
                    {
                        sds = ei_id.ToString().Split(',');
                        for (int i = 0; i < sds.Length; i++)
                        {
                            // Uses the same approval and ownership check as the enable branch, and
                            // the same last-id-wins message.
                            DataTable Dttest = DRALEVIA.Core.Function.GetDataTable(" where AuditingState=1 and U_ID=" + userinfo.userid + " and EI_ID=" + DRALEVIA.Core.MyConvert.GetInt64(sds[i].ToString()), "", " XYV_Engageinfo ");
                            if (Dttest.Rows.Count > 0)
                            {
                                int flag = 0;
                                flag = DRALEVIA.Core.Function.UpdateSD_Pause("i_engageinfo", " where EI_ID=" + DRALEVIA.Core.MyConvert.GetInt64(sds[i].ToString()), " EI_Puach=0 ");
                                if (flag >= 0)
                                {
                                    strMsg = "您选择的信息已被暂停！";
                                }
                                else
                                {
                                    strMsg = "您选择中的信息暂停失败！";
                                }
                            }
                            else
                            {
                                strMsg = "没有通过审核的信息是不能暂停的！";
                            }
                        }
                        // 各条处理完后显示消息（消息框结束本次请求）
                        GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/engagelist." + config.Suffix + "\">" + strMsg + "</a>",
                        config.WebURL + "user/engagelist." + config.Suffix);
                        BindData();
                        return;
                    }
                }
                //刷新岗位
                else if (DRALEVIA.Core.XYRequest.GetFormString("refurbish") == "刷新")
                {
                    UserRegInfo urinfo = new UserRegInfo();
                    UserReg ur = new UserReg();
                    urinfo = ur.GetItem(userinfo.userid);
                    // The refresh quota comes from the user's grade; zero means refreshing is not
                    // allowed, so the request stops before any id is read.
                    if (urinfo.GradePopedomInfo.UGP_RefubishNum == 0)
                    {
                        GotoPage("<a href=\"" + config.WebURL + "user/engagelist." + config.Suffix + "\">" + "当前用户不能刷新信息" + "</a>");
                        return;
                    }
                    string ei_id = DRALEVIA.Core.XYRequest.GetFormString("SD_ID");
                    int flag = 0;      //声明变量记录条数
                    if (ei_id.ToString() != "")//刷新选定记录
                    {
                        sds = ei_id.Split(',');
                        // Here flag holds the number of selected ids, not a result code. With a
                        // limit of 3, posting "4,9,12,15" gives 4 > 3, and the whole batch is
                        // refused without refreshing any post.
                        flag = sds.Length;              //获取当前一次刷新的条数
                        if (flag > urinfo.GradePopedomInfo.UGP_RefubishNum)
                        {
                            GotoPage("<a href=\"" + config.WebURL + "user/engagelist." + config.Suffix + "\">" + "该用户一次只能刷新" + urinfo.GradePopedomInfo.UGP_RefubishNum.ToString() + "条记录！" + "</a>");
                        }
                        else
                        {
                            // Results are collected as an HTML table with one row per found post,
                            // giving its EI_Job title and the outcome text.
                            strMsg = "<table border=0 width=80%>";
                            strMsg += "<tr bgcolor=#eeeeee><th width=40%>岗位名称</th><th width=60%>刷新结果</th></tr>";
                            string jn = "";
                            string Result = "";
                            for (int i = 0; i < flag; i++)
                            {
                                Int64 ei_id1 = DRALEVIA.Core.MyConvert.GetInt64(sds[i].ToString());
                                // This lookup filters only by EI_ID, and the user id goes to
                                // RefreshInfo instead; an id with no matching row adds no table
                                // row.
                                DataTable Dttest = DRALEVIA.Core.Function.GetDataTable(" where EI_ID=" + ei_id1, "", " XYV_Engageinfo ");
                                if (Dttest.Rows.Count > 0)
                                {
                                    // AuditingState is read as a boolean, and only an approved
                                    // post is passed to XYInfo.RefreshInfo, whose returned text
                                    // becomes the row's result.
                                    if (DRALEVIA.Core.MyConvert.GetBoolean(Dttest.Rows[0]["AuditingState"].ToString()))
                                    {
                                        Result = XYInfo.RefreshInfo(DRALEVIA.Model.InfoType.Job, "job", userinfo.userid, ei_id1);
                                    }
                                    else
                                    {
                                        Result = "刷新失败，未通过审核的信息不能刷新！";
                                    }

                                    jn = Dttest.Rows[0]["EI_Job"].ToString();
                                    strMsg = strMsg + "<tr><td>" + jn + "</td><td>" + Result + "</td></tr>";
                                }
                            }
                            strMsg = strMsg + "</table><br/>";
                            GotoMsgBoxPage(strMsg, 10, config.WebURL + "user/engagelist." + config.Suffix);
                        }
                        BindData();
                        return;
                    }
                    BindData();
                }
            }
            else
            {
                BindData();
            }
        }

        /// <summary>
        /// Rebuilds infolist and the pagination links for the current user's postings.
        /// </summary>
        private void BindData()
        {
                string strWhere=" where U_ID="+ userinfo.userid;
              if (XYRequest.GetQueryString("PageIndex").ToString() != "")
              {
                pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
              }
              else
              {
                pageinfo.PageIndex = 1;
              }
              if(XYRequest.GetQueryString("puach")!="")
              {
               // The optional puach query value narrows the list to one EI_Puach state and is
               // converted with GetInt64 before it is appended.
               strWhere = strWhere+" and EI_Puach="+MyConvert.GetInt64(XYRequest.GetQueryString("puach"));
              }
              pageinfo.PageSize = 20;
              // PageCount gets the matching row total from GetRows; SetPagination uses it with the
              // page size of 20 to build the page links.
              pageinfo.PageCount = Function.GetRows(" XYV_Engageinfo ", "EI_ID", strWhere);
              // PageIndex is read again here with default 1, replacing whatever the branch above
              // assigned.
              pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
              SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/engagelist." + config.Suffix + "?U_ID=" + userinfo.userid , pageinfo.PageCount, pageinfo.PageSize);
              // Fetches one page of rows, newest first by EI_AddDate, paged on EI_ID.
              infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, strWhere, " order by EI_AddDate desc ", " XYV_Engageinfo ", " * ", " EI_ID ");
        }
    }
}
