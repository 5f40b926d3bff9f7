/*
 * Adds and edits ad place types, with the query string choosing the mode: Type=0 with AT_ID adds a
 * child under AT_ID, Type=1 with AT_ID edits that record, and no query string adds a root type. On
 * first load, PostType and BindData fill the form and store the parent id in the hidden field
 * adtypeid. On postback, btadd_Click reads the query string and that hidden field to build an
 * AdPlaceTypeInfo, then calls Insert or Update. It writes a log entry and registers a script that
 * shows a message and sends the browser to a list page. The cancel button uses the same query
 * string and hidden field to choose where to go back to.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Model;
using DRALEVIA.Web.BasePage;
using Function = DRALEVIA.Core.Function;

public partial class xymanage_advertising_AdPlaceType : ManagePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
            CheckUserState("b_AdPlaceType");
        if (!IsPostBack)
        {
            // The submit goes ahead only if the client-side Input() function returns true;
            // returning false stops the postback.
            btadd.Attributes.Add("onclick", "javascript:return Input();");
            PostType();
        }
    }


    private void PostType()
    {
        // Both keys must be present to leave root mode. A Type other than 0 or 1 fills nothing
        // here, while btadd_Click treats any non-zero Type as an edit.
        if (Request.QueryString["Type"] != null && Request.QueryString["AT_ID"] != null)
        {
            // int.Parse throws FormatException when Type is not numeric.
            if (int.Parse(Request.QueryString["Type"]) == 0)
            {
                if (Request.QueryString["AT_ID"].ToString() != "" && Request.QueryString["AT_ID"].ToString() != null)
                {
                    // For a child add, AT_ID is the parent: for example, ?Type=0&AT_ID=5 stores 5
                    // in adtypeid and shows type 5's name, read-only, as the parent.
                    adtypeid.Value = Request.QueryString["AT_ID"].ToString();
                    tbpadtypename.Text = new AdPlaceType().GetAdPlaceTypeName(int.Parse(Request.QueryString["AT_ID"]));
                    this.tbpadtypename.ReadOnly = true;
                }
            }
            else if (int.Parse(Request.QueryString["Type"]) == 1)
            {
                if (Request.QueryString["AT_ID"].ToString() != "" && Request.QueryString["AT_ID"].ToString() != null)
                {
                    this.BindData(int.Parse(Request.QueryString["AT_ID"]));
                }
            }

        }
        else
        {
            // With no query string, the parent box shows the root label and is locked, and
            // btadd_Click later inserts with AT_PID 0.
            this.tbpadtypename.Text = "根目录";
            this.tbpadtypename.ReadOnly = true;
        }
    }
    /// <summary>
    /// 修改数据绑定
    /// </summary>

    protected void BindData(int id)
    {
        AdPlaceType bll = new AdPlaceType();
        // The filter goes to GetDataTable as raw where-clause text; for id 7 it reads "where
        // AT_ID=7".
        string strWhere = "where AT_ID=" + id;
        DataTable dt = bll.GetDataTable(strWhere, "");
        // If no row matches, every field stays empty.
        if (dt.Rows.Count > 0)
        {
            this.tbadtypename.Text = dt.Rows[0]["AT_Name"].ToString();
            this.tbadtypeexp.Text = dt.Rows[0]["AT_Alt"].ToString();
            // The hidden field gets the record's parent id, not its own id. btadd_Click reads it
            // back as AT_PID, and cancel uses it to return to the parent's list.
            this.adtypeid.Value = dt.Rows[0]["AT_PID"].ToString();
            // A parent id of 0 marks a root type, so no name lookup is done.
            if (int.Parse(dt.Rows[0]["AT_PID"].ToString()) == 0)
            {
                this.tbpadtypename.Text = "根目录";
            }
            else
            {
                this.tbpadtypename.Text = bll.GetAdPlaceTypeName(int.Parse(dt.Rows[0]["AT_PID"].ToString()));
            }
            this.tbpadtypename.ReadOnly = true;
        }

    }




    /// <summary>
    /// 添加或是修改广告类别
    /// </summary>

    protected void btadd_Click(object sender, EventArgs e)
    {
        AdPlaceType bll = new AdPlaceType();
        int tag = 0;
        int result = 0;
        AdPlaceTypeInfo mode = new AdPlaceTypeInfo();
        // An empty name box leaves AT_Name unset on the model.
        if (this.tbadtypename.Text.ToString() != "")
        {
            mode.AT_Name = tbadtypename.Text;
        }
        mode.AT_Alt = tbadtypeexp.Text;
        Log l = new Log();
        LogInfo il = new LogInfo();
        il.L_Title = "广告模块管理";
        il.L_MF = "广告类别管理";
        // Session["UM_ID"] must exist; a blank value leaves UM_ID unset on the log entry.
        if (Session["UM_ID"].ToString() != "")
        {
            il.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
        }
        // The mode is worked out again from the query string, which stays the same on postback, so
        // it matches what PostType showed.
        if (Request.QueryString["Type"] != null && Request.QueryString["AT_ID"] != null)
        {
            if (int.Parse(Request.QueryString["Type"]) == 0)
            {
                mode.AT_PID = System.Convert.ToInt32(Request.QueryString["AT_ID"].ToString());
                // The Insert results handled are: 0 or more means success, -2 means failure and -1
                // means a duplicate name. Any other negative value writes no log and shows no
                // message.
                result = bll.Insert(mode, ref tag);
                if (result >= 0)
                {
                    il.L_Content = "添加广告子类别成功";
                    l.Insert(il);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加子类别成功.\",\"AdPtList.aspx?AT_PID=" + int.Parse(Request.QueryString["AT_ID"].ToString()) + "\")</script>");
                }
                else if (result == -2)
                {
                    il.L_Content = "添加广告类子别失败";
                    l.Insert(il);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加子类别失败.\",\"AdPtList.aspx?AT_PID=" + int.Parse(Request.QueryString["AT_ID"].ToString()) + "\")</script>");
                }
                else if (result == -1)
                {
                    il.L_Content = "添加广告子类别失败,该类别名称已经存在";
                    l.Insert(il);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg('该广告位类别名称已经存在!请重新输入.','',false)</script>");
                }
            }
            else
            {
                // Any non-zero Type, not only 1, reaches the update branch.
                mode.AT_ID = int.Parse(Request.QueryString["AT_ID"].ToString());

                // The parent comes from the hidden field that BindData filled, so an edit keeps
                // the record's loaded parent.
                mode.AT_PID = int.Parse(this.adtypeid.Value.Trim());
                result = bll.Update(mode);
                if (result >= 0)
                {
                    il.L_Content = "修改广告类别成功";
                    l.Insert(il);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>alertmsg(\"修改广告类别成功.\",\"AdPtList.aspx?AT_PID=" + int.Parse(this.adtypeid.Value.Trim()) + "\")</script>");
                }
                else
                {
                    il.L_Content = "修改广告类别失败";
                    l.Insert(il);
                    // After a failed update, the user goes back to the list without a parent
                    // filter.
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"修改广告类别失败,可以选择重新操作.\",\"AdPtList.aspx\")</script>");
                }
            }
        }
        else
        {
            // With no query string, the new type is saved as a root type (parent 0), and results
            // are handled the same way as for a child add.
            mode.AT_PID = 0;
            result = bll.Insert(mode, ref tag);
            if (result >= 0)
            {
                il.L_Content = "添加广告根类别成功";
                l.Insert(il);
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加根广告类别成功\",\"AdPtList.aspx\")</script>");
            }
            else if (result == -2)
            {
                il.L_Content = "添加广告根类别失败";
                l.Insert(il);
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加根广告类别失败,可以选择重新操作.\",\"AdPtList.aspx\")</script>");
            }
            else if (result == -1)
            {
                il.L_Content = "添加广告根类别失败,该名称已经存在";
                l.Insert(il);
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg('该广告位类别名称已经存在!请重新输入名称.','',false)</script>");
            }
        }
    }

    /// <summary>
    /// 取消按钮
    /// </summary>

    protected void btcancoo_ServerClick(object sender, EventArgs e)
    {
        if (Request.QueryString["Type"] != null && Request.QueryString["AT_ID"] != null)
        {
            if (int.Parse(Request.QueryString["Type"]) == 0)
            {
                ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>window.location.href=(\"AdPlaceTypeList.aspx\");</script>");
            }
            else
            {
                // When leaving an edit, the user returns to the parent's list. This needs adtypeid
                // to hold a number, which BindData sets.
                ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>window.location.href=(\"AdPlaceTypeList.aspx?AT_PID=" + int.Parse(this.adtypeid.Value.Trim()) + "\");</script>");
            }

        }
        else
        {
            ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>window.location.href=(\"AdPlaceTypeList.aspx\")</script>");
        }
    }

}
