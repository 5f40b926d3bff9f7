/*
 * Adds or renames brand types inside a parent/child tree. On first load, Page_Load loads the
 * edited record (or, when adding, the parent) to fill the name box and build a breadcrumb of
 * links. When editing, it also keeps the record's own parent id in ViewState for the postback. On
 * submit, btnok_Click either inserts each comma-separated name under ParentID through InsertData,
 * which sets the shared error flag, or updates the one record named by ID. Success redirects to
 * the list for the right parent; failure shows a client alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Web.BasePage;
using DRALEVIA.Core;

//增加(修改)品牌类型

namespace DRALEVIA.Web.xymanage.basic
{
    public class BrandTypeAdd : ManagePage
    {
        protected HtmlForm form1;
        protected System.Web.UI.WebControls.Label lbPath;
        protected HtmlGenericControl title;
        protected TextBox txtName;
        protected System.Web.UI.WebControls.Label lbremark;
        protected Button btnok;

        protected string backUrl = "BrandTypelist.aspx";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any query value is read.
            CheckUserState("u_BrandType");

            // An empty ParentID becomes "0"; e.g. no ParentID gives backUrl
            // "BrandTypelist.aspx?parentID=0".
            strParentID = ("" == XYRequest.GetQueryString("ParentID") ? "0" : XYRequest.GetQueryString("ParentID"));
            backUrl = "BrandTypelist.aspx?parentID=" + strParentID + "";
            // A non-empty ID means edit mode and an empty one means add mode; both Page_Load and
            // btnok_Click branch on this.
            strID = XYRequest.GetQueryString("ID");
            if (!IsPostBack)
            {
                BrandTypeInfo objBrandType;
                if ("" != strID) //修改操作下
                {
                    BrandType objPTypeBLL = new BrandType();
                    // Convert.ToInt32 throws on a non-numeric ID.
                    objBrandType = objPTypeBLL.GetItem(Convert.ToInt32(strID));
                    if (null == objBrandType)
                    {
                        Response.Redirect(backUrl);
                        return;
                    }
                    txtName.Text = objBrandType.Name;
                    //可能改变了父节点，所以父节点要修改，不能用QueryString["ParentID"]
                    ViewState["tmpParentID"] = objBrandType.ParentID;
                }
                else
                {
                    BrandType objPTypeBLL = new BrandType();
                    // In add mode the parent record is loaded only to build the breadcrumb; if
                    // GetItem returns null, the path stays empty.
                    objBrandType = objPTypeBLL.GetItem(Convert.ToInt32(strParentID));
                }

                string PathP = "";
                if (null != objBrandType)
                {
                    if ("" != objBrandType.FullID)
                    {
                        // FullID and FullName are parallel comma lists of ancestors, paired by
                        // index; e.g. FullID "1,4" with FullName "A,B" gives links &gt;&gt;A then
                        // &gt;&gt;B.
                        string[] pIDs = objBrandType.FullID.Split(',');
                        string[] pCnames = objBrandType.FullName.Split(',');
                        for (int i = 0; i < pIDs.Length; i++)
                        {
                            // Names are HTML-encoded; ids are written into the href as stored.
                            PathP = PathP + "&gt;&gt;<a href=\"BrandTypelist.aspx?parentID=" + pIDs[i] + "\">" + HttpUtility.HtmlEncode(pCnames[i]) + "</a>";
                        }
                    }
                    // The loaded record itself (the edited item, or the parent when adding) closes
                    // the path.
                    PathP = PathP + "&gt;&gt;<a href=\"BrandTypelist.aspx?parentID=" + objBrandType.ID + "\">" + HttpUtility.HtmlEncode(objBrandType.Name) + "</a>";
                }
                lbPath.Text = PathP;
                if ("" != strID)
                {
                    BrandType ptpye = new BrandType();
                    txtName.Text = ptpye.GetItem(Convert.ToInt32(strID)).Name;

                    // In edit mode the remark is hidden and the box is forced to one line, so
                    // exactly one name is edited.
                    lbremark.Visible = false;
                    txtName.TextMode = TextBoxMode.SingleLine;
                }
            }


        }

        /// <summary>
        /// Returns nothing; it reports failure only through the error field, which btnok_Click
        /// checks after each call. Any result other than -1 or -2 counts as success.
        /// </summary>
        protected void InsertData(string tName)
        {
            BrandTypeInfo Info = new BrandTypeInfo();
            Info.Name = tName;
            Info.ParentID = Convert.ToInt32(strParentID);
            int a = new BrandType().Insert(Info);
            //返回-1是已经存在，-2是插入失败
            if (-1 == a)
            {
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"记录" + ScriptString(tName) + "已经存在！请重新填写！\",\"" + ScriptString(backUrl) + "\")</script>");
                error = true;
                return;
            }
            else if (-2 == a)
            {
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"发生错误！操作失败！\",\"" + ScriptString(backUrl) + "\")</script>");
                error = true;
            }
        }

        protected void btnok_Click(object sender, EventArgs e)
        {
            DRALEVIA.Model.BrandTypeInfo updateMod;
            if ("" == strID)
            {

                // Full-width commas are turned into ASCII commas first; e.g. "A，B" becomes "A,B"
                // and inserts "A" then "B".
                string TempStr = txtName.Text.Trim().Replace("，", ",");
                // The test is > 0, so a comma at index 0 does not split; ",A" is inserted as one
                // name.
                if (TempStr.IndexOf(",") > 0)
                {
                    string[] TempArray = TempStr.Split(',');
                    // The loop stops at the first failed insert, and names inserted before it stay
                    // saved. An empty segment, as in "A,,B", is passed on as "".
                    for (int i = 0; i < TempArray.Length; i++)
                    {
                        InsertData(TempArray[i].Trim());
                        if (error)
                        {
                            break;
                        }
                    }
                    if (!error)
                    {
                        Response.Redirect(backUrl);
                    }
                }
                else
                {
                    InsertData(txtName.Text.Trim());
                    if (!error)
                    {
                        Response.Redirect(backUrl);
                    }

                }

            }
            else
            {
                updateMod = new BrandTypeInfo();
                updateMod.Name = txtName.Text.Trim();
                updateMod.ID = int.Parse(strID);
                // The redirect target comes from the parent saved at first load, not from the
                // query string.
                strParentID = this.ViewState["tmpParentID"].ToString(); //确定父节点
                int a = new BrandType().Update(updateMod);
                //返回-1是已经存在，-2是插入失败
                if (0 < a)
                {
                    Response.Redirect("BrandTypelist.aspx?parentID=" + strParentID);
                }
                else if (-1 == a)
                {
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"该记录已经存在！请重新填写！\",\"" + ScriptString(backUrl) + "\")</script>");
                    return;
                }
                else if (-2 == a)
                {
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"发生错误！操作失败！\",\"" + ScriptString(backUrl) + "\")</script>");
                    return;
                }
            }
        }
        protected string strID;
        protected string strParentID;
        /// <summary>
        /// Starts false on each request, because the page object is created anew for each request.
        /// </summary>
        protected bool error;

        private static string ScriptString(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in value ?? "")
            {
                if (c == '\\' || c == '"' || c == '\'' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
