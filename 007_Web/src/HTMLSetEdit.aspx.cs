/*
 * Edits one stored URL-rewrite setting. On first load it fills the form from the entry named in
 * the query string and locks the name box. On submit it passes the form values to
 * HtmlSetURL.Update, writes an operation log entry, and shows the result in an alert before moving
 * to HTMLSet.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Web.BasePage;

public partial class xymanage_HtmlPageManage_HTMLSetEdit : ManagePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
      
        this.CheckUserState("htmlpage");
        if (!this.IsPostBack&&XYRequest.GetQueryString("name") != "")
        {
            HtmlSetURL htmls = new HtmlSetURL();
            // The settings are looked up by name under the site root's physical path.
            HtmlSetURLInfo htmlsetinfo = htmls.GetItem(Server.MapPath("/"),XYRequest.GetQueryString("name"));
            this.tbname.Text = htmlsetinfo.Name;
            this.tbname.Enabled = false;
            this.tbpage.Text = htmlsetinfo.Page;
            this.tbpath.Text = htmlsetinfo.Path;
            this.tbpattern.Text = htmlsetinfo.Pattern;
            this.tbquerystring.Text = htmlsetinfo.QueryString;
        }
    }
    protected void btnok_Click(object sender, EventArgs e)
    { 
        #region 设置地址修改.
        HtmlSetURL htmlget = new HtmlSetURL();
        HtmlSetURLInfo htmlurlinfo = new HtmlSetURLInfo(this.tbname.Text,this.tbpath.Text,this.tbpattern.Text,this.tbpage.Text,this.tbquerystring.Text);
        int i = 0;
        // The name box is disabled only when an existing entry was loaded on first view, and the
        // disabled state carries over to the postback. Otherwise no update runs, i stays 0 and the
        // failure message is shown.
        if (!this.tbname.Enabled)
        {
           i =  htmlget.Update(htmlurlinfo);
        }
        #endregion
        #region 日志操作
        Log log = new Log();
        LogInfo loginfo = new LogInfo();
        loginfo.L_Title = "友情链接管理";
        loginfo.L_Content = "删除友情链接信息";
        loginfo.L_MF = "友情链接管理";
        if (Session["UM_ID"].ToString()!="")
            loginfo.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
        log.Insert(loginfo);
        #endregion
        Alert(i > 0 ? "修改成功！" : "修改失败！", "HTMLSet.aspx");
       
    }
}
