/*
 * Serves the form for creating or editing one keyword bidding batch. Page_Load checks the "bid"
 * permission, settles the return address and, on first load, chooses the mode from the id query
 * value. The hidden kttype field holds "0" for a new batch, or the batch id, which KeywordBind
 * uses to fill the form. btadd_Click reads the fields back, builds a KeywordTimesInfo and calls
 * Insert or Update according to kttype, then alerts and returns to backURL.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DRALEVIA.Core;
using DRALEVIA.Web.BasePage;
using DRALEVIA.Business;
using DRALEVIA.Model;


public partial class xymanage_KeyWord_KeywordTimesInfo : ManagePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        this.CheckUserState("bid");
        //返回地址.
        this.backURL = XYRequest.GetQueryString("backURL");
        // The return address is later placed inside single quotes in the cancel button's onclick
        // script, so an empty or rejected value falls back to the list page.
        if (this.backURL.Equals(string.Empty) || !IsLocalBackURL(this.backURL))
        {
            this.backURL = "KeywordTimesList.aspx";
        }

        if (!IsPostBack)
        {
            if (Request.QueryString["id"] != null)
            {
                this.kttype.Value = Request.QueryString["id"].ToString();
                // long.Parse throws on a non-numeric id. kttype keeps the id so the postback
                // updates rather than inserts.
                KeywordBind(long.Parse(Request.QueryString["id"].ToString()));
            }
            else
            {
                this.kttype.Value = "0";

            }
            // This runs after KeywordBind, so a kiid query value replaces the keyword id read from
            // the stored batch.
            if (Request.QueryString["kiid"] != null)
            {
                this.keywordid.Value = Request.QueryString["kiid"].ToString().Trim();
            }

            this.btadd.Attributes.Add("onclick", "javascript:return ValidateKwPost();");
            this.btcancel.Attributes["onclick"] = "location='" + this.backURL + "'";
        }

    }
    /// <summary>
    /// Rejects quotes, angle brackets, backslashes, colons, line breaks and a leading "//". The
    /// value then cannot close the quoted onclick string, name a scheme, or point at another host.
    /// For example "KeywordTimesList.aspx?page=2" passes, while "javascript:go()" fails on its
    /// colon.
    /// </summary>
    private static bool IsLocalBackURL(string url)
    {
        return url.IndexOfAny(new char[] { '\'', '"', '<', '>', '\\', ':', '\r', '\n' }) < 0 && !url.StartsWith("//");
    }
    /// <summary>
    /// 绑定数据.
    /// </summary>
    /// <param name="ktid"></param>
    private void KeywordBind(long ktid)
    {
        KeywordTimes keytindb = new KeywordTimes();
        Keyword keyword = new Keyword();
        KeywordTimesInfo objKeyT = keytindb.GetItem(ktid);

        this.tbkwtitle.Text = objKeyT.KT_Title;
        this.keywordid.Value = objKeyT.KI_ID.ToString();
        this.tbbaseprice.Text = objKeyT.KT_BasePrice.ToString();
        // Dates are shown as short dates in the current culture, the same form Convert.ToDateTime
        // parses back on submit, so any time of day is dropped.
        this.begintime.Value = objKeyT.KT_BeginTime.ToShortDateString();
        this.endtime.Value = objKeyT.KT_EndTime.ToShortDateString();
        this.tbaddmax.Text = objKeyT.KT_AddMax.ToString();
        this.tbaddmin.Text = objKeyT.KT_AddMin.ToString();
        this.tbfiexdprice.Text = objKeyT.KT_FixedPrice.ToString();
        this.puttime.Value = objKeyT.KT_PutTime.ToShortDateString();
        this.putendtime.Value = objKeyT.KT_PutEndTime.ToShortDateString();

  
    }
    protected void btadd_Click(object sender, EventArgs e)
    {
        
        /*获取信息.*/

        KeywordTimes keytindb = new KeywordTimes();
       
      string kttitle = this.tbkwtitle.Text.Trim();
       
       int kiid = 0;

       if (!string.IsNullOrEmpty(keywordid.Value))
       {
           kiid = int.Parse(this.keywordid.Value);
       }

       
        // Convert.ToDecimal and Convert.ToInt32 throw on empty or non-numeric text. Only the four
        // dates below have a fallback.
        decimal fixedprice= Convert.ToDecimal(this.tbfiexdprice.Text.Trim());
        decimal baseprice= Convert.ToDecimal(this.tbbaseprice.Text.Trim());

        DateTime begintime;
        try
        {
            // An empty or unparsable date becomes the current time instead of stopping the save,
            // and the same holds for the other three dates.
            begintime = Convert.ToDateTime(this.begintime.Value.Trim());
        }
        catch
        {
            begintime = DateTime.Now;
        }
        DateTime endtime;
        try
        {
            endtime = Convert.ToDateTime(this.endtime.Value.Trim());
        }
        catch
        {
            endtime = DateTime.Now;
        }
        
         int addmax=Convert.ToInt32(this.tbaddmax.Text.Trim());
         int addmin=Convert.ToInt32(this.tbaddmin.Text.Trim());

         DateTime puttime;
         try
         {
             puttime = Convert.ToDateTime(this.puttime.Value.Trim());
         }
         catch
         {
             puttime = DateTime.Now;
         }
         DateTime putendtime;
         try
         {
             putendtime = Convert.ToDateTime(this.putendtime.Value.Trim());
         }
         catch
         {
             putendtime = DateTime.Now;
         }

       
       long ktid = 0;

       // Every batch saved from this form carries false for this flag.
       bool rankValue = false;

        
        if (this.kttype.Value != "0")//判断是添加还是修改.
        {
            ktid = Convert.ToInt64(this.kttype.Value.Trim());
            KeywordTimesInfo updatekey = new KeywordTimesInfo(ktid,kttitle, kiid, baseprice,fixedprice, begintime, endtime, addmin, addmax, puttime, putendtime,rankValue);
            // Update counts any non-negative result as success.
            int i = keytindb.Update(updatekey);

            if (i >= 0)
            {
                Alert("修改成功.", this.backURL);
            }
            else
            {
                Alert("修改失败,可重新操作", this.backURL);
            }
         }//修改.
        else
        {
            //新增关键字竞价批次.
             KeywordTimesInfo insertKeyTimes = new KeywordTimesInfo(ktid, kttitle, kiid, baseprice, fixedprice, begintime, endtime, addmin, addmax, puttime, putendtime, rankValue);
             // Insert returns -1 when a batch with the same title exists and another negative
             // value for other failures. Zero or more means the batch was created.
             int i = keytindb.Insert(insertKeyTimes);
             if (i >= 0)
             {

                 Alert("竞价批次初始化成功.", this.backURL);
             }
             else if (i == -1)
             {
                 Alert("竞价批次初始化失败,已有雷同标题竞价批次",this.backURL);
             }
             else
             {
                 Alert("竞价批次初始化失败,可重新添加",this.backURL);
             }
        }//新增结束

    }


}
