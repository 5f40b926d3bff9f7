/*
 * Edits the credit ("faith") settings stored in b_FaithSet. On first load, the first row, if any,
 * is copied into the text boxes and its F_ID is kept in ViewState. On save, every box is read back
 * into a FaithSetInfo. There are four groups of fields (GF_, HF_, UF_ and BF_), each with faith,
 * money, error faith, error money and a remark, plus four FS_ values. The kept F_ID decides the
 * write: zero inserts a new row, and anything else updates that row. Either way the outcome is
 * shown by a client script pointing back at this page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Core;

/// <summary>
/// 获得诚信值设置
/// </summary>
public partial class xymanage_basic_FaithSet : DRALEVIA.Web.BasePage.ManagePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Requires permission on b_FaithSet before any settings are read or shown.
        CheckUserState("b_FaithSet");
        if (!this.Page.IsPostBack)
        {
            
            // Empty filter and order arguments fetch the whole table, and only its first row is
            // used.
            DataTable dt = Function.GetDataTable("", "", "b_FaithSet");
            if (dt.Rows.Count > 0)
            {
                // An empty F_ID is treated like an empty table, as no saved row, so the next save
                // inserts.
                if (dt.Rows[0]["F_ID"].ToString() != "")
                {
                    this.ViewState["fs_id"] = Convert.ToInt32(dt.Rows[0]["F_ID"].ToString());
                }
                else
                {
                    this.ViewState["fs_id"] = 0;
                }
                // Each box receives the stored value as a string. A database null becomes an empty
                // box, which the save turns back into 0 for numeric fields.
                this.gfaith.Text = dt.Rows[0]["GF_Fath"].ToString();
                this.gfaithuu.Text = dt.Rows[0]["GF_Money"].ToString();
                this.gerrfaith.Text = dt.Rows[0]["GF_ErrFath"].ToString();
                this.gerrfaithuu.Text = dt.Rows[0]["GF_ErrMoney"].ToString();
                this.gmark.Text = dt.Rows[0]["GF_Remark"].ToString();
                this.hfaith.Text = dt.Rows[0]["HF_Fath"].ToString();
                this.hfaithuu.Text = dt.Rows[0]["HF_Money"].ToString();
                this.herrfaith.Text = dt.Rows[0]["HF_ErrFath"].ToString();
                this.herrfaithuu.Text = dt.Rows[0]["HF_ErrMoney"].ToString();
                this.hmark.Text = dt.Rows[0]["HF_Remark"].ToString();
                this.userfaith.Text = dt.Rows[0]["UF_Fath"].ToString();
                this.userfaithuu.Text = dt.Rows[0]["UF_Money"].ToString();
                this.usererrfaith.Text = dt.Rows[0]["UF_ErrFath"].ToString();
                this.usererrfaithuu.Text = dt.Rows[0]["UF_ErrMoney"].ToString();
                this.usermark.Text = dt.Rows[0]["UF_Remark"].ToString();

                this.businessfaith.Text = dt.Rows[0]["BF_Fath"].ToString();
                this.businessfaithuu.Text = dt.Rows[0]["BF_Money"].ToString();
                this.businesserrfaith.Text = dt.Rows[0]["BF_ErrFath"].ToString();
                this.businesserrfaithuu.Text = dt.Rows[0]["BF_ErrMoney"].ToString();
                this.bussinessmark.Text = dt.Rows[0]["BF_Remark"].ToString();

                // Only the four FS_ values are trimmed when shown.
                this.tbbase.Text = dt.Rows[0]["FS_Base"].ToString().Trim();
                this.tbhot.Text = dt.Rows[0]["FS_Hot"].ToString().Trim();
                this.tblicence.Text = dt.Rows[0]["FS_Licence"].ToString().Trim();
                this.tbcertificate.Text = dt.Rows[0]["FS_Certificate"].ToString().Trim();
            }
            else
            {
                this.ViewState["fs_id"] = 0;
            }
            // faithset() runs in the browser first, and if it returns false the save is not
            // posted.
            this.btnok.Attributes.Add("onclick", "javascript:return faithset();");
        }
    }
    protected void btnok_Click(object sender, EventArgs e)
    {
        FaithSet fs = new FaithSet();
        FaithSetInfo fsif = new FaithSetInfo();
        // Every numeric box follows the same rule: empty becomes 0, and otherwise the text must
        // parse as an Int32 or Convert throws a FormatException or OverflowException. Only the
        // four FS_ boxes are trimmed before the empty check, and the rest are compared as typed.
        if (this.gfaith.Text != "")
        {
            fsif.GF_Fath = Convert.ToInt32(this.gfaith.Text);
        }
        else
        {
            fsif.GF_Fath = 0;
        }
        if (this.gerrfaith.Text != "")
        {
            // The error-faith boxes are stored in the *_FrrFath properties.
            fsif.GF_FrrFath = Convert.ToInt32(this.gerrfaith.Text);
        }
        else
        {
            fsif.GF_FrrFath = 0;
        }
        if (this.gfaithuu.Text != "")
        {
            fsif.GF_Money = Convert.ToInt32(this.gfaithuu.Text);
        }
        else
        {
            fsif.GF_Money = 0;
        }
        // Remarks are copied as typed, with no trimming or length check here.
        fsif.GF_Remark = this.gmark.Text;
        if (this.gerrfaithuu.Text != "")
        {
            fsif.GF_ErrMoney = Convert.ToInt32(this.gerrfaithuu.Text);
        }
        else
        {
            fsif.GF_ErrMoney = 0;
        }
        if (this.herrfaithuu.Text != "")
        {
            fsif.HF_ErrMoney = Convert.ToInt32(this.herrfaithuu.Text);
        }
        else
        {
            fsif.HF_ErrMoney = 0;
        }
        if (this.hfaith.Text != "")
        {
            fsif.HF_Fath = Convert.ToInt32(this.hfaith.Text);
        }
        else
        {
            fsif.HF_Fath = 0;
        }
        if (this.herrfaith.Text != "")
        {
            fsif.HF_FrrFath = Convert.ToInt32(this.herrfaith.Text);
        }
        else
        {
            fsif.HF_FrrFath = 0;
        }
        if (this.hfaithuu.Text != "")
        {
            fsif.HF_Money = Convert.ToInt32(this.hfaithuu.Text);
        }
        else
        {
            fsif.HF_Money = 0;
        }
        fsif.HF_Remark = this.hmark.Text;

        if (this.usererrfaithuu.Text != "")
        {
            fsif.UF_ErrMoney = Convert.ToInt32(this.usererrfaithuu.Text);
        }
        else
        {
            fsif.UF_ErrMoney = 0;
        }
        if (this.userfaith.Text != "")
        {
            fsif.UF_Fath = Convert.ToInt32(this.userfaith.Text);
        }
        else
        {
            fsif.UF_Fath = 0;
        }
        if (this.usererrfaith.Text != "")
        {
            fsif.UF_FrrFath = Convert.ToInt32(this.usererrfaith.Text);
        }
        else
        {
            fsif.UF_FrrFath = 0;
        }
        if (this.userfaithuu.Text != "")
        {
            fsif.UF_Money = Convert.ToInt32(this.userfaithuu.Text);
        }
        else
        {
            fsif.UF_Money = 0;
        }
        fsif.UF_Remark = this.usermark.Text;

        if (this.businessfaith.Text != "")
        {
            fsif.BF_Fath = Convert.ToInt32(this.businessfaith.Text);
        }
        else
        {
            fsif.BF_Fath = 0;
        }
        if (this.businessfaithuu.Text != "")
        {
            fsif.BF_Money = Convert.ToInt32(this.businessfaithuu.Text);
        }
        else
        {
            fsif.BF_Money = 0;
        }
        if (this.businesserrfaith.Text != "")
        {
            fsif.BF_FrrFath = Convert.ToInt32(this.businesserrfaith.Text);
        }
        else
        {
            fsif.BF_FrrFath = 0;
        }
        if (this.businesserrfaithuu.Text != "")
        {
            fsif.BF_ErrMoney = Convert.ToInt32(this.businesserrfaithuu.Text);
        }
        else
        {
            fsif.BF_ErrMoney = 0;
        }

        fsif.BF_Remark = this.bussinessmark.Text;

        // Example: "  15 " is trimmed to "15" and stored as 15, while a blank or all-space box
        // becomes 0.
        if (this.tbbase.Text.Trim() != "")
        {
            fsif.FS_Base = Convert.ToInt32(this.tbbase.Text.Trim());
        }
        else
        {
            fsif.FS_Base = 0;
        }

        if (this.tbhot.Text.Trim() != "")
        {
            fsif.FS_Hot = Convert.ToInt32(this.tbhot.Text.Trim());
        }
        else
        {
            fsif.FS_Hot = 0;
        }

        if (this.tblicence.Text.Trim() != "")
        {
            fsif.FS_Licence = Convert.ToInt32(this.tblicence.Text.Trim());
        }
        else
        {
            fsif.FS_Licence = 0;
        }

        if (this.tbcertificate.Text.Trim() != "")
        {
            fsif.FS_Certificate = Convert.ToInt32(this.tbcertificate.Text.Trim());
        }
        else
        {
            fsif.FS_Certificate = 0;
        }

        int result = 0;
        // ViewState carries the id from the first load across postbacks. Example: with an empty
        // table the id is 0, so the first save inserts. Once the page is loaded afresh, it finds
        // the new row, and later saves update it by F_ID.
        if (Convert.ToInt32(this.ViewState["fs_id"].ToString()) == 0)
        {
            result = fs.Insert(fsif);
        }
        else
        {
            fsif.F_ID = Convert.ToInt32(this.ViewState["fs_id"].ToString());
            result = fs.Update(fsif);
        }

        // Any non-negative result counts as success.
        if (result >= 0)
        {
            string url = "FaithSet.aspx";

            // The script passes alertmsg the message and this page's URL, and the failure branch
            // uses the same URL.
            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"设置成功！\",\"" + url + "\")</script>");
        }
        else
        {
            string url = "FaithSet.aspx";
            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"设置失败！\",\"" + url + "\")</script>");
        }
    }  
}
