/*
 * Lists keywords open for bidding and records searched keywords. OnLoad takes the keyword from the
 * posted form, or on a GET from the escaped key query value, and stores it in keyword. BindDate
 * then builds the where clause, counts the matching rows and loads one page into infolist. A POST
 * with a real keyword also inserts it as a new KeywordInfo. GetParcent and GetAlt share the
 * parcent and alt fields.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using DRALEVIA.Core;
using DRALEVIA.Business ;
using DRALEVIA.Configuration ;
using DRALEVIA.Template;
using DRALEVIA.Model;
namespace DRALEVIA.Page.user
{
public class searchkeyword: UserBasePage 
{
        private KeywordTimes keytime = new KeywordTimes();
        private KeywordInfo ki =new KeywordInfo();
        public string parcent = "";
        public string alt = "";
        public string moneytype = "";
        public string keysearch = "";
		public DataTable infolist= new DataTable()  ;
    protected string strWhere = "";
    protected string keyword = "";
    protected string strOrder = "";
	protected override void OnLoad(EventArgs e)
	{

				
	base.OnLoad(e);		
	pageinfo.OnLoadEvents = "orderforminfo();";
		pageinfo.PageTitle = "关键字竞价 选词";
		moneytype=webInfo.WebMoneyName;
        bool UnitName = webInfo.BidMoneyType;

        keysearch = XYRequest.GetFormString("keyword");
        if (keysearch == "" && !pageinfo.IsPost)
        {
            // The key value is unescaped here because BindDate writes it into the pagination links
            // with Utils.JSEscape.
            keysearch = Utils.JSunescape(XYRequest.GetQueryString("key"));
        }
        this.keyword = keysearch;

			if(!pageinfo.IsPost)
			{
				
		   BindDate();
			}
			else
			{
				BindDate();
				//根据搜索页面的关键词自动产生相关关键词，
				#region
				if ((keysearch !="")&&(keysearch!="1"))
				{
					// BindDate has already replaced an empty keyword with "1", so this skips both
					// an empty search and a literal 1.
					ki.KI_Name = this.keyword;
					ki.KI_Sign = false;
					DRALEVIA.Business.Keyword kk=new DRALEVIA.Business.Keyword();
					kk.Insert(ki);
				}
				#endregion
			}
		
	}
	protected void BindDate()
	{
		if(XYRequest.GetQueryString("PageIndex")!="")
		{
			pageinfo.PageIndex=Convert.ToInt32( XYRequest.GetQueryString("PageIndex"));	
		}
		else
		{
			pageinfo.PageIndex=1; 
		}

		if(keysearch=="")
			{
				keysearch="1";
			}
			// With the sentinel "1", the query lists unfinished items (KT_EndSign '0') whose time
			// window contains now. Any other keyword matches names that contain it, with single
			// quotes doubled.
			if ((keysearch !="")&&(keysearch!="1"))
			  {
				strWhere += " where KI_Name like '%" + this.keyword.Replace("'", "''") + "%' and  '" + System.DateTime.Now + "' between KT_BeginTime  and KT_EndTime ";
              }
			else
			{ 
				strWhere+=" where  KT_EndSign='0' and  '"+System.DateTime.Now+"' between KT_BeginTime  and KT_EndTime  ";     
			}
			pageinfo.PageSize = 10;
			pageinfo.TotalRecord = Function.GetRows(" XYV_KeywordTimes ", "KI_ID", strWhere);
            // This overwrites the value set above with the PageIndex query integer, defaulting to
            // 1.
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
			this.SetPagination(pageinfo.PageIndex, ""+config.WebURL+"user/searchkeyword."+config.Suffix+"?U_ID="+userinfo.userid+"&key="+Utils.JSEscape(keysearch)+"", pageinfo.TotalRecord, pageinfo.PageSize);
			strOrder = " order by KT_BeginTime desc ";
			infolist=Function.GetPages(pageinfo.PageSize,pageinfo.PageIndex,strWhere,strOrder ," XYV_KeywordTimes ","KT_ID,KI_Name, KI_SearchNum,KT_BasePrice,KT_FixedPrice,KT_EndSign "," KI_ID ");
	}
	#region
	 /// <summary>
        /// 根据有多少搜索量得到百分表的长度
        /// </summary>
 public  string GetParcent(string KI_SearchNum)
        {
			if (webInfo.BidKeyWordDefaultPercent > 0) //关键词搜索量
			{
				// Both operands are longs, so the division truncates before it becomes a double.
				// With a base of 10, 750 searches give 75 and 49 give 4, which is raised to 5;
				// results above 100 are capped at 100. With a base of 0 or less nothing is
				// computed and the previous parcent is returned.
				double num = Convert.ToInt64(KI_SearchNum) / Convert.ToInt64(webInfo.BidKeyWordDefaultPercent); 
				if (num<5)
				{
				  parcent="5";
				}
				else if(num>100)
				{
				parcent="100";
				}
				else
				{
				 parcent=num.ToString();
				}
				
			}
			return parcent;
        }
		/// <summary>
        /// 根据关键次的搜索量提示搜索量高低
        /// </summary>
 public string GetAlt(string KI_SearchNum)
        {
            // Computes only while parcent is still empty; otherwise it classifies the value left
            // by the last GetParcent call.
            if (parcent.ToString() == "")
            {
			GetParcent(KI_SearchNum);
            }
			// The ranges share endpoints and the first match wins, so 10 gives 非常低, 40 gives 低, 55
			// gives 中等 and 75 gives 高.
			if (Convert.ToInt32( parcent)<=10)
			{
				alt="搜索量非常低";
			}
			else if (10<=Convert.ToInt32( parcent) && Convert.ToInt32( parcent)<=40)
			{alt="搜索量低";}
			else if (40<=Convert.ToInt32(parcent) && Convert.ToInt32( parcent)<=55)
			{alt="搜索量中等";}
			else if (55<=Convert.ToInt32( parcent) && Convert.ToInt32( parcent)<=75)
			{alt="搜索量高";}
			else if (75<=Convert.ToInt32( parcent) && Convert.ToInt32( parcent)<=100)
			{alt="搜索量非常高";}
			else
			{alt="搜索量中等";}
		return  alt;
        }
		
	#endregion

    }
}
