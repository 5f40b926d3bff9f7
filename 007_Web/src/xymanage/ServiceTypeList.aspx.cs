using System;
using System.Data;
using System.Web.UI.WebControls;
using DRALEVIA.Core;

/// <summary>
/// 服务类别列表（xymanage/Surrogate/ServiceTypeList.aspx）：?ST_ParentID= 列出下级类别，删除选中的类别（有下级类别时不删）；
/// 编辑页 ServiceTypeInfo.aspx 添加、修改后回到本页
/// </summary>
public class xymanage_Surrogate_ServiceTypeList : DRALEVIA.Web.BasePage.ManagePage
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl caption;
    protected GridView gvlist;
    protected Label lblMessage;
    protected xymanage_UserControl_page page1;
    protected long parentId;

    protected override void OnInit(EventArgs e)
    {
        page1.PageChanged += delegate { BindData(); };
        base.OnInit(e);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUserState("i_ServiceType");
        parentId = XYRequest.GetQueryInt64("ST_ParentID");
        if (parentId > 0 && !IsPostBack)
        {
            DRALEVIA.Model.ServiceTypeInfo parent = new DRALEVIA.Business.ServiceType().GetItem(parentId);
            if (parent != null && parent.ST_BID == 0)
                Session["ST_BID"] = parentId.ToString();
            caption.InnerText = (parent == null ? "" : parent.ST_Name) + "的下级类别";
        }
        if (!IsPostBack)
            BindData();
    }

    protected void BindData()
    {
        string where = " where ST_ParentID=" + parentId;
        page1.RecTotal = Function.GetRows("i_ServiceType", "ST_ID", where);
        DataTable dt = Function.GetPages(page1.PageSize, page1.CurPage, where, " order by ST_ID desc", "i_ServiceType", "*", "ST_ID");
        lblMessage.Text = dt.Rows.Count > 0 ? "" : "没有相关信息";
        gvlist.DataSource = dt;
        gvlist.DataBind();
    }

    protected void lnkDel_Click(object sender, EventArgs e)
    {
        string ids = "";
        foreach (GridViewRow row in gvlist.Rows)
            if (((CheckBox)row.FindControl("chkExport")).Checked)
                ids += "," + gvlist.DataKeys[row.RowIndex].Value;
        DRALEVIA.Business.ServiceType types = new DRALEVIA.Business.ServiceType();
        if (ids == "")
            Alert("请至少选择一条信息进行删除操作.");
        else if (types.IsHaveSonType(ids.Substring(1)) > 0)
            Alert("你选择的类别下还有子类别,请先删除子类别.", Request.RawUrl);
        else if (types.Delete(ids.Substring(1)) < 0)
            Alert("删除类别信息失败,可重新操作.", Request.RawUrl);
        else
            Reload();
    }
}
