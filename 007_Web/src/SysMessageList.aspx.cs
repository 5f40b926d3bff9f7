/*
 * Lists system messages from u_sysmessage ten per page, newest first, filtered by the type chosen
 * in ddlSmType, and deletes the checked messages. BindData rebuilds the where clause from the
 * dropdown on every call, so paging keeps the current filter. btnFind starts a new search from
 * page 1. GetType turns a stored type code into a display name.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Business;
using DRALEVIA.Core;

/// <summary>
/// 系统留言管理
/// </summary>
public partial class xymanage_MessageManage_SysMessageList : DRALEVIA.Web.BasePage.ManagePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Checks the user's permission for u_SysMessage before anything else runs.
        CheckUserState("u_SysMessage");
        if (!IsPostBack)
        {
            this.lnkDel.Attributes.Add("onclick", "javascript:return del();");
            page1.PageSize = 10;
            BindData();
        }
    }

    protected void BindData()
    {
        string WheresStr = "";
        // "-1" means all types. Any other choice also matches type 0: choosing 3 gives " where
        // SM_Type=0 or SM_Type=3". A value that fails TryParse leaves smType at 0, so only type 0
        // is shown.
        if (this.ddlSmType.SelectedValue != "-1")
        {
            int smType;
            int.TryParse(this.ddlSmType.SelectedValue, out smType);
            WheresStr = " where SM_Type=0 or SM_Type=" + smType;
        }
        else
        {
            WheresStr = " where 1=1 ";
        }
        this.page1.RecTotal = Function.GetRows("u_sysmessage", "SM_ID", WheresStr);

        DataTable dt = Function.GetPages(page1.PageSize, page1.CurPage, WheresStr, "Order by SM_ID desc", "u_sysmessage", "SM_ID,SM_Type,SM_Title,SM_Content", "SM_ID");

        if (dt.Rows.Count > 0)
        {
            this.gvlist.DataSource = dt;
            this.gvlist.DataBind();
        }
        else
        {
            this.gvlist.DataBind();
            this.lblMessage.Text = "没有相关信息！";
        }
    }

    protected void lnkDel_Click(object sender, EventArgs e)
    {
        SysMessage st = new SysMessage();
        string DelIDs = "";
        foreach (GridViewRow gr in gvlist.Rows)
        {
            if (((System.Web.UI.WebControls.CheckBox)gr.FindControl("chkExport")).Checked)
            {
                // Example: ids 21 and 30 give ",21,30", which is trimmed below to "21,30". With
                // nothing checked, an empty string reaches Delete.
                DelIDs += "," + gvlist.DataKeys[gr.DataItemIndex].Value.ToString();
            }
        }
        if (DelIDs.IndexOf(",") == 0) DelIDs = DelIDs.Substring(1);

        // A non-negative result is success, and the redirect reloads the list from its first page.
        int result = st.Delete(DelIDs);
        if (result >= 0)
        {
            Response.Redirect("SysMessageList.aspx");
        }
        else
        {
            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除失败,可以重新操作.\",\"SysMessageList.aspx\")</script>");
        }
    }
    protected void lnkAdd_Click(object sender, EventArgs e)
    {
        Response.Redirect("SysMessageInfo.aspx");
    }

    /// <summary>
    /// 类型查找
    /// </summary>
    protected void btnFind_Click(object sender, EventArgs e)
    {
        // Resets to page 1 so a new filter with fewer rows does not start past its last page, and
        // clears any earlier "no data" message.
        this.page1.CurPage = 1;
        this.lblMessage.Text = "";
        BindData();
    }


    /// <summary>
    /// 获得系统留言的类型
    /// </summary>
    public string GetType(string type)
    {
        // This overloads object.GetType with a string parameter, so the parameterless
        // this.GetType() calls on this page still return the page type. Codes "0" to "6" have
        // their own names, any other non-empty code shows "企业留言", and null or empty shows nothing.
        if (!string.IsNullOrEmpty(type))
        {
            switch (type)
            {
                case "0":
                    return "通用留言";
                case "1":
                    return "供求留言";
                case "2":
                    return "加工留言";
                case "3":
                    return "招商代理留言";
                case "4":
                    return "服务留言";
                case "5":
                    return "展会留言";
                case "6":
                    return "品牌留言";
                default:
                    return "企业留言";
            }
        }
        else
        {
            return "";
        }
    }

    private void Page1_PageChanged(object sender, EventArgs e)
    {
        BindData();
    }
    protected override void OnInit(EventArgs e)
    {
        this.Load += new System.EventHandler(this.Page_Load);
        this.page1.PageChanged += new xymanage_UserControl_page.EventHandler(Page1_PageChanged);
        base.OnInit(e);
    }
}
