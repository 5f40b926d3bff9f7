/*
 * Edits the stored HTML page options. Each of seven sections (index, supply, demand, business,
 * corporation, address, engage) has a yes/no radio pair and a numeric time box. On first load,
 * pageinit copies the first row of the HTMLPageSet table into those controls and keeps that row's
 * HPS_ID in ViewState. btnok_Click reads the controls back into an HtmlPageSetInfo and inserts a
 * new row when no ID was loaded, or updates the loaded row otherwise. It then alerts success or
 * failure with a link to ../index.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DRALEVIA.Configuration;

public partial class xymanage_HtmlPageManage_set : DRALEVIA.Web.BasePage.ManagePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // CheckUserState runs on every request, before the first-load setup.
        CheckUserState("b_HTMLPageSet");
        if (!IsPostBack)
        {
            pageinit();
        }
    }
    private void pageinit()
    {
        DRALEVIA.Business.HTMLPageSet htmlbll = new DRALEVIA.Business.HTMLPageSet();
        // The where 1=1 clause filters nothing and only row 0 of the result is used. An empty
        // table leaves every control at its markup default and HPS_ID at 0.
        DataTable htmlset = htmlbll.GetDataTable(" where 1=1 ", "");

        if (htmlset.Rows.Count>0)
        {
            // A DBNull column gives an empty string, so a null ID is skipped and saving will
            // insert instead of update.
            if (htmlset.Rows[0]["HPS_ID"].ToString()!="")
            {
                // Stored through the HPS_ID property, so the value lands in ViewState for the
                // later save postback.
                HPS_ID = Convert.ToInt32(htmlset.Rows[0]["HPS_ID"].ToString());
            }
            if (htmlset.Rows[0]["HPS_Index"].ToString() != "")
            {
                // Flags match true or false case-insensitively; any other text leaves the radio
                // pair as the markup set it. The same pattern repeats for every section below.
                if (htmlset.Rows[0]["HPS_Index"].ToString().ToLower() == "true")
                {
                    rbindexyes.Checked = true;
                    rbindexno.Checked = false;
                }
                else if (htmlset.Rows[0]["HPS_Index"].ToString().ToLower() == "false")
                {
                    rbindexyes.Checked = false;
                    rbindexno.Checked = true;
                }
            }
            if (htmlset.Rows[0]["HPS_Indextime"].ToString()!="")
            {
                // Times are copied as raw text, and btnok_Click later parses them as integers.
                tbindex.Text = htmlset.Rows[0]["HPS_Indextime"].ToString();
            }
            if (htmlset.Rows[0]["HPS_Supply"].ToString() != "")
            {
                if (htmlset.Rows[0]["HPS_Supply"].ToString().ToLower() == "true")
                {
                    rbsupplyyes.Checked = true;
                    rbsupplyno.Checked = false;
                }
                else if (htmlset.Rows[0]["HPS_Supply"].ToString().ToLower() == "false")
                {
                    rbsupplyyes.Checked = false;
                    rbsupplyno.Checked = true;
                }
            }
            if (htmlset.Rows[0]["HPS_Supplytime"].ToString() != "")
            {
                tbsupply.Text = htmlset.Rows[0]["HPS_Supplytime"].ToString();
            }
            if (htmlset.Rows[0]["HPS_Demand"].ToString() != "")
            {
                if (htmlset.Rows[0]["HPS_Demand"].ToString().ToLower() == "true")
                {
                    rbdemandyes.Checked = true;
                    rbdemandno.Checked = false;
                }
                else if (htmlset.Rows[0]["HPS_Demand"].ToString().ToLower() == "false")
                {
                    rbdemandyes.Checked = false;
                    rbdemandno.Checked = true;
                }
            }
            if (htmlset.Rows[0]["HPS_Demandtime"].ToString() != "")
            {
                tbdemand.Text = htmlset.Rows[0]["HPS_Demandtime"].ToString();
            }
            if (htmlset.Rows[0]["HPS_Business"].ToString() != "")
            {
                if (htmlset.Rows[0]["HPS_Business"].ToString().ToLower() == "true")
                {
                    rbbusinessyes.Checked = true;
                    rbbusinessno.Checked = false;
                }
                else if (htmlset.Rows[0]["HPS_Business"].ToString().ToLower() == "false")
                {
                    rbbusinessyes.Checked = false;
                    rbbusinessno.Checked = true;
                }
            }
            if (htmlset.Rows[0]["HPS_Businesstime"].ToString() != "")
            {
                tbbusiness.Text = htmlset.Rows[0]["HPS_Businesstime"].ToString();
            }
            if (htmlset.Rows[0]["HPS_Corporation"].ToString() != "")
            {
                if (htmlset.Rows[0]["HPS_Corporation"].ToString().ToLower() == "true")
                {
                    rbcorporationyes.Checked = true;
                    rbcorporationno.Checked = false;
                }
                else if (htmlset.Rows[0]["HPS_Corporation"].ToString().ToLower() == "false")
                {
                    rbcorporationyes.Checked = false;
                    rbcorporationno.Checked = true;
                }
            }
            if (htmlset.Rows[0]["HPS_Corporationtime"].ToString() != "")
            {
                tbcorporation.Text = htmlset.Rows[0]["HPS_Corporationtime"].ToString();
            }
            if (htmlset.Rows[0]["HPS_Address"].ToString() != "")
            {
                if (htmlset.Rows[0]["HPS_Address"].ToString().ToLower() == "true")
                {
                    rbaddressyes.Checked = true;
                    rbaddressno.Checked = false;
                }
                else if (htmlset.Rows[0]["HPS_Address"].ToString().ToLower() == "false")
                {
                    rbaddressyes.Checked = false;
                    rbaddressno.Checked = true;
                }
            }
            if (htmlset.Rows[0]["HPS_Addresstime"].ToString() != "")
            {
                tbaddress.Text = htmlset.Rows[0]["HPS_Addresstime"].ToString();
            }
            if (htmlset.Rows[0]["HPS_Engage"].ToString() != "")
            {
                if (htmlset.Rows[0]["HPS_Engage"].ToString().ToLower() == "true")
                {
                    rbengageyes.Checked = true;
                    rbengageno.Checked = false;
                }
                else if (htmlset.Rows[0]["HPS_Engage"].ToString().ToLower() == "false")
                {
                    rbengageyes.Checked = false;
                    rbengageno.Checked = true;
                }
            }
            if (htmlset.Rows[0]["HPS_Engagetime"].ToString() != "")
            {
                tbengage.Text = htmlset.Rows[0]["HPS_Engagetime"].ToString();
            }
        }
    }

    /// <summary>
    /// Kept in ViewState so the ID read on first load survives the save button's postback. A
    /// missing or empty entry reads as 0, which btnok_Click treats as having no existing row.
    /// </summary>
    private int HPS_ID
    {
        get
        {
            if (this.ViewState["HPS_ID"] != null && this.ViewState["HPS_ID"].ToString() != "")
            {
                return Convert.ToInt32(this.ViewState["HPS_ID"].ToString());
            }
            else
            {
                return 0;
            }
        }
        set { this.ViewState["HPS_ID"] = value; }
    }
    protected void btnok_Click(object sender, EventArgs e)
    {
        DRALEVIA.Model.HtmlPageSetInfo htmlset = new DRALEVIA.Model.HtmlPageSetInfo();
        DRALEVIA.Business.HTMLPageSet htmbll = new DRALEVIA.Business.HTMLPageSet();

        // If neither radio of a pair is checked, the model property is not assigned and keeps
        // whatever value HtmlPageSetInfo starts with. The same holds for every pair below.
        if (rbaddressyes.Checked)
        {
            htmlset.HPS_Address = true;
        }
        else if (rbaddressno.Checked)
        {
            htmlset.HPS_Address = false;
        }
        // Only an empty box skips parsing. Text that is not a whole number, including spaces only
        // (which Trim turns into an empty string), makes Convert.ToInt32 throw FormatException. A
        // number outside the int range throws OverflowException. Either way the save stops before
        // any insert or update.
        if (tbaddress.Text != "")
        {
            htmlset.HPS_Addresstime = Convert.ToInt32(tbaddress.Text.Trim());
        }
        if (rbbusinessyes.Checked)
        {
            // The model property is spelled HPS_Bussiness here, while pageinit reads the table
            // column HPS_Business.
            htmlset.HPS_Bussiness = true;
        }
        else if (rbbusinessno.Checked)
        {
            htmlset.HPS_Bussiness = false;
        }
        if (tbbusiness.Text != "")
        {
            htmlset.HPS_Bussinesstime = Convert.ToInt32(tbbusiness.Text.Trim());
        }
        if (rbcorporationyes.Checked)
        {
            htmlset.HPS_Corporation = true;
        }
        else if (rbcorporationno.Checked)
        {
            htmlset.HPS_Corporation = false;
        }
        if (tbcorporation.Text != "")
        {
            htmlset.HPS_Corporationtime = Convert.ToInt32(tbcorporation.Text.Trim());
        }
        if (rbdemandyes.Checked)
        {
            htmlset.HPS_Demand = true;
        }
        else if (rbdemandno.Checked)
        {
            htmlset.HPS_Demand = false;
        }
        if (tbdemand.Text != "")
        {
            htmlset.HPS_Demandtime = Convert.ToInt32(tbdemand.Text.Trim());
        }
        if (rbengageyes.Checked)
        {
            htmlset.HPS_Engage = true;
        }
        else if (rbengageno.Checked)
        {
            htmlset.HPS_Engage = false;
        }
        if (tbengage.Text != "")
        {
            htmlset.HPS_Engagetime = Convert.ToInt32(tbengage.Text.Trim());
        }
        if (rbindexyes.Checked)
        {
            htmlset.HPS_Index = true;
        }
        else if (rbindexno.Checked)
        {
            htmlset.HPS_Index = false;
        }
        if (tbindex.Text != "")
        {
            htmlset.HPS_Indextime = Convert.ToInt32(tbindex.Text.Trim());
        }
        if (rbsupplyyes.Checked)
        {
            htmlset.HPS_Supply = true;
        }
        else if (rbsupplyno.Checked)
        {
            htmlset.HPS_Supply = false;
        }
        if (tbsupply.Text != "")
        {
            htmlset.HPS_Supplytime = Convert.ToInt32(tbsupply.Text.Trim());
        }

        // Stays 0 unless Insert or Update returns a count, and only a value above 0 counts as
        // success.
        int resultnum = 0;
        //添加
        if (this.HPS_ID == 0)
        {
            // HPS_ID 0 means pageinit found no row or no ID, so a new row is created.
            resultnum = htmbll.Insert(htmlset);
        }
        else
        {
            // Example: a loaded row with HPS_ID 3 is put into ViewState on first load, read back
            // here as 3 and set on the model, so Update targets that row.
            htmlset.HPS_ID = this.HPS_ID;
            resultnum=htmbll.Update(htmlset);
        }
        if (resultnum>0)
        {
            // Both outcomes register an alertmsg call with the same ../index.aspx target; only the
            // message differs.
            this.ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>alertmsg(\"设置成功！\",\"../index.aspx\");</script>");
        }
        else
        {
            this.ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>alertmsg(\"设置失败！\",\"../index.aspx\");</script>");
        }
    }
}
