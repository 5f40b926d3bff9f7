/*
 * Lists keywords twenty per page, sorted by search count, and lets an administrator add, rename
 * and delete them. The Page1 pager drives BindData, which reads the total and one page of
 * k_KeywordInfo through Function. Choosing "up" on a row stores its id in the hidden KIID field
 * and fills tbupdate, and btnupdate_Click later sends both to Keyword.Update. Renaming and
 * deleting are refused for keywords that Keyword.GetEstate reports as in use.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;  
using System.Web.UI.WebControls; 
using DRALEVIA.Core;
using DRALEVIA.Web.BasePage;
using DRALEVIA.Business;
using Utils = DRALEVIA.Core.Utils;
using DRALEVIA.Model;


public partial class xymanage_KeyWord_KeywordList : ManagePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        this.CheckUserState("bid");
        if (!IsPostBack)
        {
            // Only a positive page number from the query string moves the pager; 0 or a missing
            // value keeps its default.
            if (XYRequest.GetQueryInt("page", 0) > 0)
            {
                this.Page1.CurPage = XYRequest.GetQueryInt("page", 0);
            }
            // KIID "0" means no keyword has been picked for renaming yet; gvlist_RowCommand
            // replaces it.
            this.KIID.Value = "0";
            this.Page1.PageSize = 20;

            this.BindData();

            this.btadd.Attributes.Add("onclick", "javascript:return validateAdd();");
            this.btnupdate.Attributes.Add("onclick", "javascript:return validateUpdate();");
            this.btndelete.Attributes.Add("onclick", "javascript:return del();");
        }
    }




    /// <summary>
    /// 绑定数据.
    /// </summary>
    private void BindData()
    {
        // backURL carries the current page so linked pages can return to it; page 3 gives
        // "KeyWordList.aspx?page=3", escaped.
        this.backURL = Utils.JSEscape("KeyWordList.aspx?page=" + this.Page1.CurPage.ToString());
        string andCondition = string.Empty;

        // The always-true clause lets GetRows and GetPages take the same condition text.
        andCondition = " where 1=1";
       
        string order=" order by KI_SearchNum desc" ;
        
        // RecTotal is set before GetPages so the pager knows how many pages exist.
        this.Page1.RecTotal = Function.GetRows("k_KeywordInfo", "KI_ID", andCondition);

        DataTable dt = Function.GetPages(this.Page1.PageSize, this.Page1.CurPage,
            andCondition, order, " k_KeywordInfo", " KI_ID,KI_Name,KI_Sign,KI_SearchNum", " KI_ID");
        if (dt.Rows.Count > 0)
        {
            lblMessage.Text = string.Empty;
            this.gvlist.DataSource = dt;
            gvlist.DataBind();
        }
        else
        {
            lblMessage.Text = "没有相关记录";
            // Binding with no data source leaves the grid without rows, while the message explains
            // why.
            gvlist.DataBind();
        }
    }

    protected void gvlist_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        Keyword keyget = new Keyword();
        // CommandArgument holds the row's index on the page, which is used to find its key in
        // DataKeys.
        int id = Convert.ToInt32(e.CommandArgument);
        string CoID = this.gvlist.DataKeys[id].Value.ToString();
  

       if (e.CommandName.Equals("up"))
        {
            //判断该关键字是否正在使用.
            int i = keyget.GetEstate(int.Parse(CoID));
            // A positive GetEstate count marks the keyword as in use, so it is not selected for
            // renaming and KIID keeps its old value.
            if(i>0){
                Alert("该关键字正在使用中,禁止修改.");
               return;
            }

            this.KIID.Value = CoID;
            KeywordInfo keyinfoget = keyget.GetItem(int.Parse(CoID));
            this.tbupdate.Text = keyinfoget.KI_Name;
        }
    }

    protected void gvlist_RowDataBound(object sender, GridViewRowEventArgs e)
    {
       
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            #region 样式
            
            e.Row.Attributes.Add("onmouseover", "javascript:__XY_GV_Row_MouseOver(this)");
            e.Row.Attributes.Add("onmouseout", "javascript:__XY_GV_Row_MouseOut(this);");

            #endregion

            // Cell 3 shows KI_Sign, which binds as "True" or "False". True marks a keyword added
            // by an administrator, and false one recorded from user searches.
            if (e.Row.Cells[3].Text.ToLower() == "false")
            {
                e.Row.Cells[3].Text = "用户搜索";
            }
            else if (e.Row.Cells[3].Text.ToLower() == "true")
            {
                e.Row.Cells[3].Text = "管理员添加";
            }
         }
    }

    protected override void OnInit(EventArgs e)
    {
        //
        // 必需的设计器支持
        //
        InitializeComponent();
        // InitializeComponent runs before base.OnInit so that Load and the pager's PageChanged
        // event are wired before they fire.
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.Load += new System.EventHandler(this.Page_Load);
        this.Page1.PageChanged += new xymanage_UserControl_page.EventHandler(this.Page1_PageChanged);

    }


    private void Page1_PageChanged(object sender, System.EventArgs e)
    {
        this.BindData();
    }
    protected void btadd_ServerClick(object sender, EventArgs e)
    {
        KeywordInfo keyinfoset = new KeywordInfo();
        Keyword keywordset = new Keyword();

        keyinfoset.KI_Name = this.tbname.Text.Trim();
        // KI_Sign true marks the keyword as administrator-added, matching how gvlist_RowDataBound
        // labels it.
        keyinfoset.KI_Sign = true;
        int i = keywordset.Insert(keyinfoset);

        // A negative Insert result is taken as a duplicate name.
        if (i>=0)
        {
            Response.Redirect("KeywordList.aspx");
        }
        else
        {
            Alert("添加失败,已存在相同关键字.", "KeywordList.aspx");
        } 
    }
    protected void btnupdate_Click(object sender, EventArgs e)
    {
        Keyword keywordset = new Keyword();
        KeywordInfo keyinfoset = new KeywordInfo();

        // The id comes from KIID as set by gvlist_RowCommand; if no row was picked, it is still 0.
        keyinfoset.KI_ID = Convert.ToInt32(KIID.Value.Trim());
        keyinfoset.KI_Name = this.tbupdate.Text.Trim();

        int i = keywordset.Update(keyinfoset);
        if (i >= 0)
        {
            Response.Redirect("KeywordList.aspx");
        }
        else
        {
            Alert("修改失败,可重新操作", "KeywordList.aspx");
        }
    }
    protected void btndelete_Click(object sender, EventArgs e)
    {
        Keyword keywordset = new Keyword();

        string ids = "";//存放被删除者id.
        string noids = "";//存放不能被删除者id.

        int gId;//获取gvlist每一行数据的id.
        foreach (GridViewRow gvrow in this.gvlist.Rows)
        {
            if (((CheckBox)gvrow.FindControl("chkExport")).Checked)
            {
                // DataItemIndex matches the DataKeys position because the grid is bound to a
                // single page of rows.
                gId = Convert.ToInt32(this.gvlist.DataKeys[gvrow.DataItemIndex].Value);//获取当前行的id.
                int i = keywordset.GetEstate(gId);
                if (i > 0)//大于0即为正在使用的关键字.
                {
                    noids = noids + "," + this.gvlist.DataKeys[gvrow.DataItemIndex].Value.ToString();
                  
                }
                else
                {
                    ids = ids + "," + this.gvlist.DataKeys[gvrow.DataItemIndex].Value.ToString();
                  
                }
            }
        }//结束每行数据id取得.

        //判断删除id是否为空.
        if (ids.IndexOf(",") == 0)
        {
            // Each id was appended with a leading comma, so ids 5 and 9 build ",5,9", and dropping
            // the first character gives "5,9".
            ids = ids.Substring(1);
        }
        //判断不可删除者.
       
        if (noids.IndexOf(",") == 0)
        {
             noids = noids.Substring(1);
        }
        // Only ids not in use reach Delete; in-use ones are reported back by number.
        int j = keywordset.Delete(ids);
        if (j >= 0)// 删除操作成功
        {
            if (noids == "")
            {
                Alert("删除成功.");
            }
            else
            {
                Alert("部分删除成功,编号为 " + noids + " 的关键字正在使用,禁止删除.");
            }
        }//删除操作成功结束.
        else
        {
            if (noids == "")
            {
                Alert("删除失败,可重新操作.");
            }
            else
            {
                Alert("部分删除成功,编号为 " + noids + " 的关键字正在使用,禁止删除.");
            }
        }
        // Rebinding shows the list as it stands after the deletion.
        this.BindData();
    }


}
