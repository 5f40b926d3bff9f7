using System;
using System.Data;
using System.Web.UI.WebControls;
using DRALEVIA.Core;

/// <summary>
/// 加工类别列表（xymanage/Demand/MachiningTypeList.aspx）：?MT_ParentID= 列出下级类别，删除选中的类别（有下级类别时不删）；
/// 编辑页 MachiningTypeInfo.aspx 添加、修改后回到本页
/// </summary>
public class xymanage_Demand_MachiningTypeList : DRALEVIA.Web.BasePage.ManagePage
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
        CheckUserState("i_MachiningType");
        parentId = XYRequest.GetQueryInt64("MT_ParentID");
        if (parentId > 0 && !IsPostBack)
        {
            DRALEVIA.Model.MachiningTypeInfo parent = new DRALEVIA.Business.MachiningType().GetItem(parentId);
            if (parent != null && parent.MT_BID == 0)
                Session["MT_BID"] = parentId.ToString();
            caption.InnerText = (parent == null ? "" : parent.MT_Name) + "的下级类别";
        }
        if (!IsPostBack)
            BindData();
    }

    protected void BindData()
    {
        string where = " where MT_ParentID=" + parentId;
        page1.RecTotal = Function.GetRows("i_MachiningType", "MT_ID", where);
        DataTable dt = Function.GetPages(page1.PageSize, page1.CurPage, where, " order by MT_ID desc", "i_MachiningType", "*", "MT_ID");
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
        DRALEVIA.Business.MachiningType types = new DRALEVIA.Business.MachiningType();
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
