/*
 * Shows a shop's exhibition list for the member named by the u_name query value. It loads that
 * member's registration record, grade icon, profile, years since registration and shop flag. It
 * then counts the member's entries with SHI_Pause=1 and A_IsAudited=1, builds the pager link and
 * fetches one page of ten into dt, newest SHI_Addtime first. If u_name is missing or empty, or no
 * member is found, every public field keeps its initial value.
 */
using System;
using System.Data;
using DRALEVIA.Core;
using DRALEVIA.Configuration;
using DRALEVIA.Template;
using DRALEVIA.Model;
using DRALEVIA.Business;
namespace DRALEVIA.Page.shop
{
    public class exhibition:ShopBasePage
    {
        public DRALEVIA.Model.UserInfo eui = new DRALEVIA.Model.UserInfo();
        public UserRegInfo eu = new UserRegInfo();
        public FiltrateKeyWord filtrateKeyWordBLL = new FiltrateKeyWord();
        public DataTable dt = new DataTable();
        public string year = "";
        public string isshop = "";
        public string linktype = "";
        public string gradeimgurl = "";
       
        public exhibition():base()
        {
            if (XYRequest.GetQueryString("u_name") != null  && XYRequest.GetQueryString("u_name") !="")
            {
                UserReg ureg = new UserReg();
                eu = ureg.GetItem(XYRequest.GetQueryString("u_name"));
                if(eu!=null)
                {
                    UserGrade ug = new UserGrade();
                    UserGradeInfo ugi =ug.GetItem(Convert.ToInt16(eu.UG_ID));
                    if (ugi != null)
                    {
                        // gradeimgurl is replaced only when a grade record exists and its icon
                        // name is non-empty; otherwise it stays "".
                        if(ugi.UG_SmallIconName!="") gradeimgurl=ugi.UG_SmallIconName;
                    }

                    DRALEVIA.Business.UserInfo uinfo = new DRALEVIA.Business.UserInfo();
                    eui = uinfo.GetItem(eu.U_ID);
                    
                    year= Utils.GetYear(eu.U_RegDate,DateTime.Now);
                    // The flag is compared as a lower-cased string, so a value whose text reads
                    // "True" in any casing gives "1", and any other value gives "0".
                    if(eu.UGP_IsShop.ToString().ToLower()=="true")
                        isshop="1";
                    else
                       isshop="0";
                  
                    pageinfo.PageIndex = XYRequest.GetInt("pageindex", 1);
                    pageinfo.PageSize = 10;

                    // One filter string serves both the count and the page fetch, so the pager
                    // total matches the rows shown.
                    string wherelist = " where U_ID=" + eu.U_ID + " and SHI_Pause=1 and A_IsAudited=1 " ;
                    // The value from GetRows is stored in PageCount and passed to listnonumpage as
                    // the total, together with the page size of 10.
                    pageinfo.PageCount = Function.GetRows(" XYV_ShowInfo ", "SHI_ID", wherelist);
                    if (config.BogusStatic == true)
                    {
                        if (config.IsDomain == true)
                        {
                        listnonumpage(pageinfo.PageIndex, "http://" + XYRequest.GetQueryString("u_name") + pageinfo.DomainHost + "/exhibition", pageinfo.PageCount, pageinfo.PageSize);
                        }
                        else
                        {
                            listnonumpage(pageinfo.PageIndex, config.WebURL + "shop/" + XYRequest.GetQueryString("u_name") + "/exhibition", pageinfo.PageCount, pageinfo.PageSize);
                        }
                    }
                    else
                    {
                        if (config.IsDomain == true)
                        {
                            listnonumpage(pageinfo.PageIndex, "http://" + XYRequest.GetQueryString("u_name") + pageinfo.DomainHost + "/exhibition." + config.Suffix, pageinfo.PageCount, pageinfo.PageSize);
                        }
                        else
                        {
                            listnonumpage(pageinfo.PageIndex, config.WebURL + "shop/"+ "exhibition." + config.Suffix + "?u_name=" + XYRequest.GetQueryString("u_name"), pageinfo.PageCount, pageinfo.PageSize);
                        }
                    }
                    // Only the listed columns are read, paged on the SHI_ID key.
                    dt = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, wherelist, " order by SHI_Addtime DESC ", "XYV_ShowInfo", " SHI_ID,SHI_Title,SHI_HTMLPage,SHI_Content,SHI_Addtime,S_URL,At_Path ", "SHI_ID");
                }
            }
        }
   }
}
