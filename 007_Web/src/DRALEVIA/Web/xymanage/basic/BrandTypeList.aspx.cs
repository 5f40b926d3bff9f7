/*
 * Admin page that lists brand categories one level at a time and deletes them, with paging and a
 * breadcrumb path. Page_Load checks the u_BrandType permission, reads ParentID (defaulting to "0")
 * and, on the first request only, builds the breadcrumb and loads page one. Paging and both delete
 * actions come back through DisplayData, Reload or a redirect to this page. Deletion is refused
 * while a category still has brands or sub-categories beneath it.
 */
namespace DRALEVIA.Web.xymanage.basic
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using DRALEVIA.Business;
    using DRALEVIA.Configuration;
    using DRALEVIA.Core;
    using DRALEVIA.Web.BasePage;

    public class BrandTypeList : ManagePage
    {
        protected HtmlForm form1;
        protected System.Web.UI.WebControls.Label lbPath;
        protected GridView gvList;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected HtmlInputCheckBox chkAll;
        protected Button lnkDel;
        protected xymanage_UserControl_page Page1;
        /// <summary>
        /// ParentID from the query string; Page_Load sets it to "0" when it is missing, so
        /// DisplayData lists top-level categories.
        /// </summary>
        protected string strParentID;
        private void DisplayData()
        {
            // MyConvert.GetInt32 turns the query text into a number before it goes into the
            // filter, so only an integer is put into the SQL.
            string v = " where ParentID=" + MyConvert.GetInt32(this.strParentID) + " ";
            string orderBy = " order by id asc ";
            string sourceTable = "XY_BrandType";
            // RecTotal is set before the page fetch so the pager control knows the page count for
            // the same filter.
            this.Page1.RecTotal = Function.GetRows(sourceTable, "id", v);
            DataTable pageData = Function.GetPages(this.Page1.PageSize, this.Page1.CurPage, v, orderBy, sourceTable, "*", "id");
            if (pageData.Rows.Count > 0)
            {
                this.lblMessage.Text = "";
                this.gvList.DataSource = pageData;
                this.gvList.DataBind();
            }
            else
            {
                // With no rows the grid is bound with no new data source and the message explains
                // the empty list.
                this.lblMessage.Text = "没有相关记录";
                this.gvList.DataBind();
            }
        }

        private void Page1_PageChanged(object sender, EventArgs e)
        {
            this.DisplayData();
        }

        protected void gvList_RowCommand1(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "del")
            {
                // CommandArgument holds the row index, used to look up that row's key; a category
                // with brands is not deleted.
                int count = new BrandType().HasSubBrand(this.gvList.DataKeys[Convert.ToInt32(e.CommandArgument)][0].ToString());
                if (count > 0)
                {
                    base.ClientScript.RegisterClientScriptBlock(base.GetType(), "01", "<script>alertmsg(\"该类别下还有品牌信息，请先删除品牌信息，再删除该类别！\")</script>");
                }
                else if (new BrandType().Delete(this.gvList.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString()) > 0)
                {
                    this.Reload();
                }
                else
                {
                    base.ClientScript.RegisterClientScriptBlock(base.GetType(), "01", "<script>alertmsg(\"发生错误，操作失败！\",\"" + base.Request.RawUrl + "\")</script>");
                }
            }
        }

        protected void lnkDel_Click(object sender, EventArgs e)
        {
            string itemid = "";
            foreach (GridViewRow row in this.gvList.Rows)
            {
                if (((CheckBox)row.FindControl("chkExport")).Checked)
                {
                    // Checked keys are joined with a leading comma, e.g. keys 3 and 7 give ",3,7",
                    // which the step below trims to "3,7".
                    itemid = itemid + "," + this.gvList.DataKeys[row.DataItemIndex].Value.ToString();
                }
            }
            if (itemid.Equals(""))
            {
                base.ClientScript.RegisterClientScriptBlock(base.GetType(), "01", "<script>alertmsg(\"请至少选择一条信息进行删除操作.\");</script>");
            }
            else
            {
                if (itemid.IndexOf(",") == 0)
                {
                    itemid = itemid.Substring(1);
                }
                BrandType bll = new BrandType();
                // A non-zero count of sub-categories under any selected id blocks the whole batch,
                // and nothing is deleted.
                int num = bll.IsHaveSonType(itemid);
                string parentID = XYRequest.GetQueryString("ParentID");
                if (num > 0)
                {
                    if (parentID != "")
                    {
                        base.ClientScript.RegisterClientScriptBlock(base.GetType(), "01", "<script>alertmsg(\"你选择的类别下还有子类别,请先删除子类别.\",\"BrandTypeList.aspx?ParentID=" + HttpUtility.UrlEncode(parentID) + "\");</script>");
                    }
                    else
                    {
                        base.ClientScript.RegisterClientScriptBlock(base.GetType(), "01", "<script>alertmsg(\"你选择的类别下还有子类别,请先删除子类别.\",\"BrandTypeList.aspx\");</script>");
                    }
                }
                else
                {
                    // Only a negative result counts as failure; zero or more redirects back to the
                    // same list, keeping ParentID.
                    int code = bll.Delete(itemid);
                    if (code < 0)
                    {
                        if (parentID != "")
                        {
                            base.ClientScript.RegisterClientScriptBlock(base.GetType(), "01", "<script>alertmsg(\"删除类别信息失败,可重新操作\",\"BrandTypeList.aspx?ParentID=" + parentID + "\");</script>");
                        }
                        else
                        {
                            base.ClientScript.RegisterClientScriptBlock(base.GetType(), "01", "<script>alertmsg(\"删除类别信息失败,可重新操作.\",\"BrandTypeList.aspx\");</script>");
                        }
                    }
                    else if (parentID != "")
                    {
                        base.Response.Redirect("BrandTypeList.aspx?ParentID=" + parentID);
                    }
                    else
                    {
                        base.Response.Redirect("BrandTypeList.aspx");
                    }
                }
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // Both handlers are attached before base.OnInit so they are in place for this
            // request's Load and paging events.
            base.Load += new EventHandler(this.Page_Load);
            this.Page1.PageChanged += new xymanage_UserControl_page.EventHandler(this.Page1_PageChanged);
            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Permission check runs before any query value is read or data is loaded.
            this.CheckUserState("u_BrandType");
            this.strParentID = XYRequest.GetQueryString("ParentID");
            if ("" == this.strParentID)
            {
                this.strParentID = "0";
            }
            if (!base.IsPostBack)
            {
                DRALEVIA.Model.BrandTypeInfo ci = new BrandType().GetItem(Convert.ToInt32(this.strParentID));
                string path = "";
                if (ci != null)
                {
                    if ("" != ci.FullID)
                    {
                        // FullID and FullName are parallel comma lists of ancestors, e.g. "1,5"
                        // and "A,B" with current id 9 named C give >>A>>B>>C, each linking to its
                        // own level.
                        string[] strs = ci.FullID.Split(new char[] { ',' });
                        string[] strs2 = ci.FullName.Split(new char[] { ',' });
                        for (int i = 0; i < strs.Length; i++)
                        {
                            path = path + "&gt;&gt;<a href=\"BrandTypelist.aspx?parentID=" + strs[i] + "\">" + strs2[i] + "</a>";
                        }
                    }
                    path = path + "&gt;&gt;<a href=\"BrandTypelist.aspx?parentID=" + ci.ID + "\">" + ci.Name + "</a>";
                }
                this.lbPath.Text = path;
                // PageSize must be set before the first DisplayData, which uses it for the page
                // query.
                this.Page1.PageSize = 10;
                this.DisplayData();
            }
        }
    }
}
