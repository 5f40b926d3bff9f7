/*
 * Adds one anomuly news record from a management form. On first display the page copies the
 * configured style into a form control. The OK handler reads four comma-separated form fields and
 * folds them into one pipe-delimited title string and one pipe-delimited link string, then inserts
 * the record through the business layer. A failed save shows an alert that leads to
 * AnomulyNewsList.aspx, a successful one redirects there, and cancel goes straight back to that
 * list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using DRALEVIA.Core;
using DRALEVIA.Configuration;
using DRALEVIA.Model;

public partial class xymanage_news_AnomulyNewsInfo : DRALEVIA.Web.BasePage.ManagePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // CheckUserState runs on every request, postbacks included, ahead of the first-load setup.
        CheckUserState("n_AnomulyNewsInfo");
        if (!IsPostBack)
        {
            GetNewsColor();
            // The client function's return value decides whether the button posts back; a false
            // return keeps btok_Click from running.
            btok.Attributes.Add("onclick", "javascript:return addanomulynews()");
        }
    }
    private void GetNewsColor()
    {
        anomulynewscolor.Value = webInfo.AnomalyNewsStyle;
    }

    //添加
    protected void btok_Click(object sender, EventArgs e)
    {
        DRALEVIA.Model.AnomulyNewsInfo anomulynewsinfo = new DRALEVIA.Model.AnomulyNewsInfo();
        DRALEVIA.Business.AnomulyNews anomulynewsbll = new DRALEVIA.Business.AnomulyNews();

        string newstitle = DRALEVIA.Core.XYRequest.GetFormString("anomulynewstitle").ToString();
        // Each field is split on commas, so entry i of every array belongs to row i, and a title
        // that itself contains a comma becomes two rows. Inside this handler anomulynewscolor is
        // the local array, which hides the page control of the same name.
        string[] anomulynewstitle = DRALEVIA.Core.XYRequest.GetFormString("anomulynewstitle").Split(',');
        string[] anomulynewsURL = DRALEVIA.Core.XYRequest.GetFormString("anomulynewsurl").Split(',');
        string[] anomulynewscolor = DRALEVIA.Core.XYRequest.GetFormString("newscolor").Split(',');
        string[] anomulynewsopentype = DRALEVIA.Core.XYRequest.GetFormString("opentype").Split(',');

        // Only the first title is tested: if it is empty, nothing is saved and no message is
        // shown.
        if (!string.IsNullOrEmpty(anomulynewstitle[0].ToString()))
        {
            anomulynewsinfo.AI_Title = "";
            anomulynewsinfo.AI_Link = "";
            for (int i = 0; i < anomulynewstitle.Length; i++)
            {
                // Each row appends "|title" plus an optional "$color", and "|url" plus an optional
                // "$target". Titles "A,B", URLs "u1,u2", colors ",red" and open types "0,1" give
                // "|A|B$red" and "|u1$_self|u2$_blank" before the leading pipe is cut.
                anomulynewsinfo.AI_Title += "|" + anomulynewstitle[i].ToString();
                // Missing URLs become empty segments so the title and link segments stay aligned
                // by position.
                anomulynewsinfo.AI_Link += "|" + (i < anomulynewsURL.Length ? anomulynewsURL[i].ToString() : "");
                if (i < anomulynewscolor.Length && !string.IsNullOrEmpty(anomulynewscolor[i].ToString()))
                {
                    anomulynewsinfo.AI_Title += "$" + anomulynewscolor[i].ToString();
                }
                if (i < anomulynewsopentype.Length && !string.IsNullOrEmpty(anomulynewsopentype[i].ToString()))
                {
                    // Open type "0" maps to _self and any other non-empty value maps to _blank; an
                    // empty value adds no suffix.
                    if (anomulynewsopentype[i].ToString()=="0")
                    {
                        anomulynewsinfo.AI_Link += "$_self";
                    }
                    else
                    {
                        anomulynewsinfo.AI_Link += "$_blank";
                    }
                }
            }
            // The loop puts a pipe before every segment, so only the first character is dropped
            // here.
            if (anomulynewsinfo.AI_Title.IndexOf("|") == 0)
            {
                anomulynewsinfo.AI_Title = anomulynewsinfo.AI_Title.Substring(1);
            }
            if (anomulynewsinfo.AI_Link.IndexOf("|") == 0)
            {
                anomulynewsinfo.AI_Link = anomulynewsinfo.AI_Link.Substring(1);
            }
            anomulynewsinfo.AI_IsCommend = true;

            int anomulynewsnum = anomulynewsbll.Insert(anomulynewsinfo);
            // -1 alerts that a matching record already exists and -2 asks to retry later, and both
            // alerts lead to the list page; any other return value redirects to the list.
            if (anomulynewsnum == -1)
            {
                this.ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"已有雷同不规则新闻,添加失败,可修改后重新添加.\",\"AnomulyNewsList.aspx\");</script>");
            }
            else if (anomulynewsnum == -2)
            {
                this.ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加失败,请稍后重试\",\"AnomulyNewsList.aspx\");</script>");
            }
            else
            {
                Response.Redirect("AnomulyNewsList.aspx");
            }
        }
    }

    //返回
    protected void btcancel_ServerClick(object sender, System.EventArgs e)
    {
        Response.Redirect("AnomulyNewsList.aspx");
    }
}
