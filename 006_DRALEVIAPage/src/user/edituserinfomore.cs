/*
 * Prepares and saves a logged-in user's extended profile, which covers company name, address,
 * founding year, capital, employee count, synopsis and a comma-separated product list. OnLoad
 * branches on XYRequest.IsPost(). When it is false, OnLoad loads the mode table, splits the stored
 * supply list into the pt..pt23 fields and queues a client-side init call. When it is true,
 * psersoninf reads the stored record, overlays the posted form values and writes the merged model
 * back through the business UserInfo object. On success it recomputes the profile percentage, may
 * mark an existing audit as succeeded, and sets a message that redirects to the user index after
 * two seconds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing.Imaging;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Template;
using DRALEVIA.Business;
using DRALEVIA.Plugin;
using DRALEVIA.Model;
using DRALEVIA.Cache;
using DRALEVIA.Label.Tags;

namespace DRALEVIA.Page.user
{
	/// <summary>
	/// Page behind the extended-profile form. It inherits userinfo, pageinfo, config and webInfo
	/// from UserBasePage, and they drive every branch below.
	/// </summary>
	public class edituserinfomore : UserBasePage
	{
		/// <summary>
		/// Business-layer user object. psersoninf uses it for both the read (GetItem) and the write
		/// (Update) of the same user id.
		/// </summary>
		protected DRALEVIA.Business.UserInfo ui = new DRALEVIA.Business.UserInfo();
		/// <summary>
		/// Model instance filled field by field in psersoninf and passed to ui.Update. Any property
		/// not assigned there keeps the default of a freshly constructed model.
		/// </summary>
		protected DRALEVIA.Model.UserInfo eui = new DRALEVIA.Model.UserInfo();
		public string fh = "";
		/// <summary>
		/// pt through pt23 hold positions 0 to 23 of the stored supply list. They start as "" and
		/// are only set on a non-post request.
		/// </summary>
		public string pt = "";
		public string pt1 = "";
		public string pt2 = "";
		public string pt3 = "";
		public string pt4 = "";
		public string pt5 = "";
		public string pt6 = "";
		public string pt7 = "";
		public string pt8 = "";
		public string pt9 = "";
		public string pt10 = "";
		public string pt11 = "";
		public string pt12 = "";
		public string pt13 = "";
		public string pt14 = "";
		public string pt15 = "";
		public string pt16 = "";
		public string pt17 = "";
		public string pt18 = "";
		public string pt19 = "";
		public string pt20 = "";
		public string pt21 = "";
		public string pt22 = "";
		public string pt23 = "";
		public string AreaID = "";

		/// <summary>
		/// Filled from Mode().GetDataTable() only on a non-post request. On a post it stays an
		/// empty table.
		/// </summary>
		public DataTable modelist = new DataTable();
		/// <summary>
		/// Runs the base load first so that userinfo and pageinfo are ready, then either prepares
		/// the form or saves it.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// Must come before any use of pageinfo or userinfo below, which the base page
			// provides.
			base.OnLoad (e);
			pageinfo.BarFlag = "3";
			pageinfo.PageTitle="完善个人信息";
			
			// Not a post: fill the form fields from stored data. Otherwise the branch at the end
			// saves the submitted form.
			if( !XYRequest.IsPost() )				
			{
				// Loaded only for rendering. The save path never reads modelist.
				modelist = new Mode().GetDataTable();
				// An empty stored list skips the split, so pt..pt23 all stay "".
				if(userinfo.supplypro != "")
				{
					string supplypro = userinfo.supplypro;
					// Split keeps empty pieces. For example, "a,,c" gives ["a","","c"], so pt
					// becomes "a", pt1 stays "", pt2 becomes "c" and pt3..pt23 become "". Pieces
					// past index 23 are not copied anywhere.
					string[] pros = supplypro.Split(',');
					// Every block in this loop body reads fixed indices 0 to 23 rather than i.
					// Each pass therefore produces the same assignments, and the result matches a
					// single pass.
					for(int i = 0; i<pros.Length ; i++)
					{
						// Index 0 always exists after Split, even for a string with no comma, so
						// pt needs no length check.
						if(pros[0] != null && pros[0].ToString()!="")
						{
							pt = pros[0].ToString();
						}
						else
						{
							pt = "";
						}
			
						// "1 > Length - 1" means the list has fewer than two pieces, so index 1
						// does not exist and pt1 is cleared. The same pattern, with the index and
						// the field shifted, repeats for pt2 through pt23.
						if(1 > pros.Length - 1)
						{
							pt1 = "";
						}	
						else
						{
							// An existing but empty piece (two adjacent commas) leaves pt1
							// unchanged. Since the field starts as "", it stays "".
							if(pros[1] != null && pros[1].ToString()!="")
							{
								pt1 = pros[1].ToString();
							}
						}
						
						if(2 >pros.Length - 1)
						{
							pt2 = "";
						}
						else
						{
							if(pros[2] != null && pros[2].ToString()!="")
							{
								pt2 = pros[2].ToString();
							}
						}
						
						if(3 >pros.Length - 1)
						{
							pt3 = "";
						}
						else
						{
							if(pros[3] != null && pros[3].ToString()!="")
							{
								pt3 = pros[3].ToString();
							}
						}
						
						if(4 >pros.Length - 1)
						{
							pt4 = "";
						}
						else
						{
							if(pros[4] != null && pros[4].ToString()!="")
							{
								pt4 = pros[4].ToString();
							}
						}
						
						if(5 >pros.Length - 1)
						{
							pt5 = "";
						}
						else
						{
							if(pros[5] != null && pros[5].ToString()!="")
							{
								pt5 = pros[5].ToString();
							}
						}
						
						if(6 >pros.Length - 1)
						{
							pt6 = "";
						}
						else
						{
							if(pros[6] != null && pros[6].ToString()!="")
							{
								pt6 = pros[6].ToString();
							}
						}
						
						if(7 >pros.Length - 1)
						{
							pt7 = "";
						}
						else
						{
							if(pros[7] != null && pros[7].ToString()!="")
							{
								pt7 = pros[7].ToString();
							}
						}
						
						if(8 >pros.Length - 1)
						{
							pt8 = "";
						}
						else
						{
							if(pros[8] != null && pros[8].ToString()!="")
							{
								pt8 = pros[8].ToString();
							}
						}
						
						if(9 >pros.Length - 1)
						{
							pt9 = "";
						}
						else
						{
							if(pros[9] != null && pros[9].ToString()!="")
							{
								pt9 = pros[9].ToString();
							}
						}
						
						if(10 > pros.Length - 1)
						{
							pt10 = "";
						}
						else
						{
							if(pros[10] != null && pros[10].ToString()!="")
							{
								pt10 = pros[10].ToString();
							}
						}
						
						if(11 > pros.Length - 1)
						{
							pt11 = "";
						}
						else
						{
							if(pros[11] != null && pros[11].ToString()!="")
							{
								pt11 = pros[11].ToString();
							}
						}
						
						if(12 > pros.Length - 1)
						{
							pt12 = "";
						}
						else
						{
							if(pros[12] != null && pros[12].ToString()!="")
							{
								pt12 = pros[12].ToString();
							}
						}
						
						if(13 > pros.Length - 1)
						{
							pt13 = "";
						}
						else
						{
							if(pros[13] != null && pros[13].ToString()!="")
							{
								pt13 = pros[13].ToString();
							}
						}
						
						if(14 >pros.Length - 1)
						{
							pt14 = "";
						}
						else
						{
							if(pros[14] != null && pros[14].ToString()!="")
							{
								pt14 = pros[14].ToString();
							}
						}
						
						if(15 > pros.Length - 1)
						{
							pt15 = "";
						}
						else
						{
							if(pros[15] != null && pros[15].ToString()!="")
							{
								pt15 = pros[15].ToString();
							}
						}
						
						if(16 > pros.Length - 1)
						{
							pt16 = "";
						}
						else
						{
							if(pros[16] != null && pros[16].ToString()!="")
							{
								pt16 = pros[16].ToString();
							}
						}
						
						if(17 > pros.Length - 1)
						{
							pt17 = "";
						}
						else
						{
							if(pros[17] != null && pros[17].ToString()!="")
							{
								pt17 = pros[17].ToString();
							}
						}
						
						if(18 > pros.Length - 1)
						{
							pt18 = "";
						}
						else
						{
							if(pros[18] != null && pros[18].ToString()!="")
							{
								pt18 = pros[18].ToString();
							}
						}
						
						if(19 > pros.Length - 1)
						{
							pt19 = "";
						}
						else
						{
							if(pros[19] != null && pros[19].ToString()!="")
							{
								pt19 = pros[19].ToString();
							}
						}
						
						if(20 > pros.Length - 1)
						{
							pt20 = "";
						}
						else
						{
							if(pros[20] != null && pros[20].ToString()!="")
							{
								pt20 = pros[20].ToString();
							}
						}
						
						if(21 > pros.Length - 1)
						{
							pt21 = "";
						}
						else
						{
							if(pros[21] != null && pros[21].ToString()!="")
							{
								pt21 = pros[21].ToString();
							}
						}
						
						if(22 > pros.Length - 1)
						{
							pt22 = "";
						}
						else
						{
							if(pros[22] != null && pros[22].ToString()!="")
							{
								pt22 = pros[22].ToString();
							}
						}
						
						// Last slot handled. With 24 or more pieces, pt23 takes index 23 and later
						// pieces are dropped.
						if(23 > pros.Length - 1)
						{
							pt23 = "";
						}
						else
						{
							if(pros[23] != null && pros[23].ToString()!="")
							{
								pt23 = pros[23].ToString();
							}
						}
					}
				}
				// Passes the stored mode and employee total to the client-side InitUserMoreInfo
				// call. JavaScriptStringEncode escapes quotes and backslashes, so each value stays
				// inside its single-quoted literal.
				pageinfo.OnLoadEvents = "InitUserMoreInfo('" + HttpUtility.JavaScriptStringEncode(userinfo.mode) + "'," + "'" + HttpUtility.JavaScriptStringEncode(userinfo.employeetotal) + "'" + ")";
			}
			else
			{
				// On a post the whole save runs here, keyed by the current user's id.
				psersoninf(userinfo.userid);
			}
		}

		/// <summary>
		/// Builds a full model by combining the stored record with the posted form, saves it, and
		/// sets pageinfo messages for success, for a zero percentage result, or for a failed
		/// update.
		/// </summary>
		private void psersoninf(long U_ID)
		{
			DRALEVIA.Model.UserInfo pui = new DRALEVIA.Model.UserInfo();
			// Stored values for this id. Most fields below are copied from here so that a save
			// from this form does not overwrite them.
			pui = ui.GetItem(U_ID);
			// Result of ui.Update. It is read only after the update and starts at 0.
			int n = 0;

			// The id comes from the parameter, not from the form, so a posted value cannot change
			// whose record is written.
			eui.U_ID = U_ID;
			eui.Area_ID = pui.Area_ID;
			// Only a non-empty areatypeid replaces AC_ID. Convert.ToInt32 throws FormatException
			// on non-numeric text and OverflowException on values outside the int range, so the
			// save is abandoned before Update.
			if(XYRequest.GetFormString("areatypeid") != "")
			{
				eui.AC_ID = Convert.ToInt32(XYRequest.GetFormString("areatypeid"));
			}
			// Empty address input leaves U_Address at the model default instead of copying the
			// stored address.
			if(XYRequest.GetFormString("address") != "")
			{
				eui.U_Address = XYRequest.GetFormString("address");
			}
			// Fields this form does not edit are taken from the stored record. ToString() is
			// called on each value, so a null stored value throws NullReferenceException before
			// Update.
			eui.U_BuyProduct = pui.U_BuyProduct.ToString();
			eui.U_HtmlPage = pui.U_HtmlPage.ToString();
			if(XYRequest.GetFormString("modetype") != "")
			{
				eui.U_Mode = XYRequest.GetFormString("modetype");
			}
			if(XYRequest.GetFormString("money") != "")
			{
				// Convert.ToDecimal parses with the current culture and throws on text it cannot
				// parse, for example "12 000" or "abc".
				eui.U_Money = Convert.ToDecimal(XYRequest.GetFormString("money"));
			}
			eui.U_Post = pui.U_Post.ToString();
			eui.U_Section = pui.U_Section.ToString();
			eui.UT_ID = pui.UT_ID;
			eui.U_SupplyProduct = pui.U_SupplyProduct.ToString();
			eui.U_Way = pui.U_Way;
			// The founding year is taken from the form when it is a whole number; otherwise the
			// stored value is kept.
			int year;
			eui.U_Year = int.TryParse(XYRequest.GetFormString("companynian"), out year) ? year : pui.U_Year;
			// Taken from the form with no empty check, so an empty or missing field saves an empty
			// money type.
			eui.U_MoneyType = XYRequest.GetFormString("moneytype");
			eui.UI_Area = pui.UI_Area.ToString();
			eui.UI_Character = pui.UI_Character.ToString();
			eui.Telephone = pui.Telephone;
			eui.UI_License = pui.UI_License.ToString();
			eui.UI_Email = pui.UI_Email.ToString();
			eui.UI_LinkMan = pui.UI_LinkMan.ToString(); 
			eui.Fax = pui.Fax;
			eui.UI_Mobil = pui.UI_Mobil.ToString();
			// Also taken unconditionally. An empty employeetotal field saves an empty value,
			// replacing whatever was stored.
			eui.UI_Number = XYRequest.GetFormString("employeetotal");
			eui.UI_Postcode = pui.UI_Postcode.ToString();
			eui.UI_Sex = pui.UI_Sex;
			eui.UI_HomePage = pui.UI_HomePage;
			eui.IM = pui.IM;
			// Company name and synopsis change only when the form supplies non-empty text.
			if(XYRequest.GetFormString("companyname") != "")
			{
				eui.UI_Name = XYRequest.GetFormString("companyname");
			}
			if(XYRequest.GetFormString("lbjianjie") != "")
			{
				// The synopsis is HTML-encoded before storage. For example, "<b>" is saved as
				// "&lt;b&gt;", so readers of this field get encoded text.
				eui.UI_Synopsis = HttpUtility.HtmlEncode(XYRequest.GetFormString("lbjianjie"));
			}
			// The product type string is rebuilt from form fields pt to pt23. Each later non-empty
			// field overwrites the value built by earlier checks.
			if(XYRequest.GetFormString("pt")!= "")
			{
				eui.U_PType = XYRequest.GetFormString("pt");
			}

			// Each branch joins every field from pt up to the one being tested, empty ones
			// included. With pt="a", pt1="" and pt2="c", the pt2 branch sets "a,,c". With only
			// pt1="b", the result is ",b". If all fields are empty, U_PType is never assigned
			// here.
			if(XYRequest.GetFormString("pt1") != "")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1");
			}
			if(XYRequest.GetFormString("pt2") != "")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2");
			}
			if(XYRequest.GetFormString("pt3") != "")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + ","+ XYRequest.GetFormString("pt3");
			}
			if(XYRequest.GetFormString("pt4") != "")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + ","+ XYRequest.GetFormString("pt3") + ","+ XYRequest.GetFormString("pt4");
			}
			if(XYRequest.GetFormString("pt5") != "")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + ","+ XYRequest.GetFormString("pt3") + ","+ XYRequest.GetFormString("pt4") + ","+ XYRequest.GetFormString("pt5");
			}
			if(XYRequest.GetFormString("pt6") != "")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + ","+ XYRequest.GetFormString("pt3") + ","+ XYRequest.GetFormString("pt4")+ ","+ XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6");
			}
			if(XYRequest.GetFormString("pt7") != "")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + ","+ XYRequest.GetFormString("pt3") + ","+ XYRequest.GetFormString("pt4")+ ","+ XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6")+ ","+ XYRequest.GetFormString("pt7");
			}
			if(XYRequest.GetFormString("pt8") != "")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + ","+ XYRequest.GetFormString("pt3") + ","+ XYRequest.GetFormString("pt4")+ ","+ XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6")+ ","+ XYRequest.GetFormString("pt7") + ","+ XYRequest.GetFormString("pt8");
			}
			if(XYRequest.GetFormString("pt9") != "")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + ","+ XYRequest.GetFormString("pt3") + ","+ XYRequest.GetFormString("pt4")+ ","+ XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6")+ ","+ XYRequest.GetFormString("pt7") + ","+ XYRequest.GetFormString("pt8")+ ","+ XYRequest.GetFormString("pt9");
			}
			if(XYRequest.GetFormString("pt10") != "")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + ","+ XYRequest.GetFormString("pt3") + ","+ XYRequest.GetFormString("pt4")+ ","+ XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6")+ ","+ XYRequest.GetFormString("pt7") + ","+ XYRequest.GetFormString("pt8")+ ","+ XYRequest.GetFormString("pt9")+ ","+ XYRequest.GetFormString("pt10");
			}
			if(XYRequest.GetFormString("pt11") != "")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + ","+ XYRequest.GetFormString("pt3") + ","+ XYRequest.GetFormString("pt4")+ ","+ XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6")+ ","+ XYRequest.GetFormString("pt7") + ","+ XYRequest.GetFormString("pt8")+ ","+ XYRequest.GetFormString("pt9")+ ","+ XYRequest.GetFormString("pt10")+ ","+ XYRequest.GetFormString("pt11");
			}
			if(XYRequest.GetFormString("pt12") != "")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + ","+ XYRequest.GetFormString("pt3") + ","+ XYRequest.GetFormString("pt4")+ ","+ XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6")+ ","+ XYRequest.GetFormString("pt7") + ","+ XYRequest.GetFormString("pt8")+ ","+ XYRequest.GetFormString("pt9")+ ","+ XYRequest.GetFormString("pt10")+ ","+ XYRequest.GetFormString("pt11")+ ","+ XYRequest.GetFormString("pt12");
			}
			if(XYRequest.GetFormString("pt13") != "")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + ","+ XYRequest.GetFormString("pt3") + ","+ XYRequest.GetFormString("pt4")+ ","+ XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6")+ ","+ XYRequest.GetFormString("pt7") + ","+ XYRequest.GetFormString("pt8")+ ","+ XYRequest.GetFormString("pt9")+ ","+ XYRequest.GetFormString("pt10")+ ","+ XYRequest.GetFormString("pt11")+ ","+ XYRequest.GetFormString("pt12")+ ","+ XYRequest.GetFormString("pt13");
			}
			if(XYRequest.GetFormString("pt14") != "")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + ","+ XYRequest.GetFormString("pt3") + ","+ XYRequest.GetFormString("pt4")+ ","+ XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6")+ ","+ XYRequest.GetFormString("pt7") + ","+ XYRequest.GetFormString("pt8")+ ","+ XYRequest.GetFormString("pt9")+ ","+ XYRequest.GetFormString("pt10")+ ","+ XYRequest.GetFormString("pt11")+ ","+ XYRequest.GetFormString("pt12")+ ","+ XYRequest.GetFormString("pt13") + ","+ XYRequest.GetFormString("pt14");
			}
			if(XYRequest.GetFormString("pt15") != "")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + ","+ XYRequest.GetFormString("pt3") + ","+ XYRequest.GetFormString("pt4")+ ","+ XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6")+ ","+ XYRequest.GetFormString("pt7") + ","+ XYRequest.GetFormString("pt8")+ ","+ XYRequest.GetFormString("pt9")+ ","+ XYRequest.GetFormString("pt10")+ ","+ XYRequest.GetFormString("pt11")+ ","+ XYRequest.GetFormString("pt12")+ ","+ XYRequest.GetFormString("pt13")+ ","+ XYRequest.GetFormString("pt14")+ "," + XYRequest.GetFormString("pt15");
			}
			if(XYRequest.GetFormString("pt16")!="")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + ","+ XYRequest.GetFormString("pt3") + ","+ XYRequest.GetFormString("pt4")+ ","+ XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6")+ ","+ XYRequest.GetFormString("pt7") + ","+ XYRequest.GetFormString("pt8")+ ","+ XYRequest.GetFormString("pt9")+ ","+ XYRequest.GetFormString("pt10")+ ","+ XYRequest.GetFormString("pt11")+ ","+ XYRequest.GetFormString("pt12")+ ","+ XYRequest.GetFormString("pt13")+ ","+ XYRequest.GetFormString("pt14")+ ","+ XYRequest.GetFormString("pt15") + ","+ XYRequest.GetFormString("pt16");
			}

			if(XYRequest.GetFormString("pt17")!="")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + ","+ XYRequest.GetFormString("pt3") + ","+ XYRequest.GetFormString("pt4")+ ","+ XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6")+ ","+ XYRequest.GetFormString("pt7") + ","+ XYRequest.GetFormString("pt8")+ ","+ XYRequest.GetFormString("pt9")+ ","+ XYRequest.GetFormString("pt10")+ ","+ XYRequest.GetFormString("pt11")+ ","+ XYRequest.GetFormString("pt12")+ ","+ XYRequest.GetFormString("pt13")+ ","+ XYRequest.GetFormString("pt14")+ ","+ XYRequest.GetFormString("pt15") + ","+ XYRequest.GetFormString("pt16")+ ","+ XYRequest.GetFormString("pt17");
			}

			if(XYRequest.GetFormString("pt18")!="")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + ","+ XYRequest.GetFormString("pt3") + ","+ XYRequest.GetFormString("pt4")+ ","+ XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6")+ ","+ XYRequest.GetFormString("pt7") + ","+ XYRequest.GetFormString("pt8")+ ","+ XYRequest.GetFormString("pt9")+ ","+ XYRequest.GetFormString("pt10")+ ","+ XYRequest.GetFormString("pt11")+ ","+ XYRequest.GetFormString("pt12")+ ","+ XYRequest.GetFormString("pt13")+ ","+ XYRequest.GetFormString("pt14")+ ","+ XYRequest.GetFormString("pt15") + ","+ XYRequest.GetFormString("pt16")+ ","+ XYRequest.GetFormString("pt17")+ ","+ XYRequest.GetFormString("pt18");
			}

			if(XYRequest.GetFormString("pt19")!="")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + ","+ XYRequest.GetFormString("pt3") + ","+ XYRequest.GetFormString("pt4")+ ","+ XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6")+ ","+ XYRequest.GetFormString("pt7") + ","+ XYRequest.GetFormString("pt8")+ ","+ XYRequest.GetFormString("pt9")+ ","+ XYRequest.GetFormString("pt10")+ ","+ XYRequest.GetFormString("pt11")+ ","+ XYRequest.GetFormString("pt12")+ ","+ XYRequest.GetFormString("pt13")+ ","+ XYRequest.GetFormString("pt14")+ ","+ XYRequest.GetFormString("pt15") + ","+ XYRequest.GetFormString("pt16")+ ","+ XYRequest.GetFormString("pt17")+ ","+ XYRequest.GetFormString("pt18")+ ","+ XYRequest.GetFormString("pt19");
			}

			if(XYRequest.GetFormString("pt20")!="")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + ","+ XYRequest.GetFormString("pt3") + ","+ XYRequest.GetFormString("pt4")+ ","+ XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6")+ ","+ XYRequest.GetFormString("pt7") + ","+ XYRequest.GetFormString("pt8")+ ","+ XYRequest.GetFormString("pt9")+ ","+ XYRequest.GetFormString("pt10")+ ","+ XYRequest.GetFormString("pt11")+ ","+ XYRequest.GetFormString("pt12")+ ","+ XYRequest.GetFormString("pt13")+ ","+ XYRequest.GetFormString("pt14")+ ","+ XYRequest.GetFormString("pt15") + ","+ XYRequest.GetFormString("pt16")+ ","+ XYRequest.GetFormString("pt17")+ ","+ XYRequest.GetFormString("pt18")+ ","+ XYRequest.GetFormString("pt19")+ ","+ XYRequest.GetFormString("pt20");
			}

			if(XYRequest.GetFormString("pt21")!="")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + ","+ XYRequest.GetFormString("pt3") + ","+ XYRequest.GetFormString("pt4")+ ","+ XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6")+ ","+ XYRequest.GetFormString("pt7") + ","+ XYRequest.GetFormString("pt8")+ ","+ XYRequest.GetFormString("pt9")+ ","+ XYRequest.GetFormString("pt10")+ ","+ XYRequest.GetFormString("pt11")+ ","+ XYRequest.GetFormString("pt12")+ ","+ XYRequest.GetFormString("pt13")+ ","+ XYRequest.GetFormString("pt14")+ ","+ XYRequest.GetFormString("pt15") + ","+ XYRequest.GetFormString("pt16")+ ","+ XYRequest.GetFormString("pt17")+ ","+ XYRequest.GetFormString("pt18")+ ","+ XYRequest.GetFormString("pt19")+ ","+ XYRequest.GetFormString("pt20")+ ","+ XYRequest.GetFormString("pt21");
			}

			if(XYRequest.GetFormString("pt22")!="")
			{
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + ","+ XYRequest.GetFormString("pt3") + ","+ XYRequest.GetFormString("pt4")+ ","+ XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6")+ ","+ XYRequest.GetFormString("pt7") + ","+ XYRequest.GetFormString("pt8")+ ","+ XYRequest.GetFormString("pt9")+ ","+ XYRequest.GetFormString("pt10")+ ","+ XYRequest.GetFormString("pt11")+ ","+ XYRequest.GetFormString("pt12")+ ","+ XYRequest.GetFormString("pt13")+ ","+ XYRequest.GetFormString("pt14")+ ","+ XYRequest.GetFormString("pt15") + ","+ XYRequest.GetFormString("pt16")+ ","+ XYRequest.GetFormString("pt17")+ ","+ XYRequest.GetFormString("pt18")+ ","+ XYRequest.GetFormString("pt19")+ ","+ XYRequest.GetFormString("pt20")+ ","+ XYRequest.GetFormString("pt21")+ ","+ XYRequest.GetFormString("pt22");
			}

			if(XYRequest.GetFormString("pt23")!="")
			{
				// Deepest branch: when pt23 is non-empty, the saved string always holds exactly 24
				// comma-separated positions.
				eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + ","+ XYRequest.GetFormString("pt3") + ","+ XYRequest.GetFormString("pt4")+ ","+ XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6")+ ","+ XYRequest.GetFormString("pt7") + ","+ XYRequest.GetFormString("pt8")+ ","+ XYRequest.GetFormString("pt9")+ ","+ XYRequest.GetFormString("pt10")+ ","+ XYRequest.GetFormString("pt11")+ ","+ XYRequest.GetFormString("pt12")+ ","+ XYRequest.GetFormString("pt13")+ ","+ XYRequest.GetFormString("pt14")+ ","+ XYRequest.GetFormString("pt15") + ","+ XYRequest.GetFormString("pt16")+ ","+ XYRequest.GetFormString("pt17")+ ","+ XYRequest.GetFormString("pt18")+ ","+ XYRequest.GetFormString("pt19")+ ","+ XYRequest.GetFormString("pt20")+ ","+ XYRequest.GetFormString("pt21")+ ","+ XYRequest.GetFormString("pt22") + ","+ XYRequest.GetFormString("pt23");
			}

			// A result of 0 or more counts as success. Only a negative result reaches the error
			// branch.
			n = ui.Update(eui);
			if(n >= 0)
			{
				// Runs only after a successful Update and before the percentage recalculation
				// below.
				UpdateSessionUserInfo();
				// Recomputes the completeness percentage for this id. A result of 0 stops the flow
				// with a link to the login page.
				int isPerfect = new DRALEVIA.Business.UserReg().UpdateUserPerfectPercent(U_ID);
				// The early return skips the audit update and the redirect. PageError is left
				// unset in this case, so only the message text shows.
				if (isPerfect == 0)
				{
					pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "login." + config.Suffix + "\">您还没有登录！！</a>";
					return;
				}
				// Runs only when the site-wide register auditing flag is false.
				if (!webInfo.UserRegisterAuditingType)
				{
					// U_ID is a long, so the appended filter text is just the digits of the id.
					// The lookup reads pl_Auditing rows for table u_User and this user.
					DataTable dataTable=Function.GetDataTable(" where DescTabName='u_User' and DescTabID="+U_ID,"","pl_Auditing");
					// Only the first matching row is checked. Its A_IsAudited value must read
					// "true" in any letter case. No row, or any other value, skips the audit
					// update.
					if(dataTable.Rows.Count > 0 && dataTable.Rows[0]["A_IsAudited"].ToString().ToLower()=="true")
					{
						Auditing auditing=new Auditing();
						// Marks this user's u_User audit entry as AuditingState.Success.
						auditing.UpdatesAuditing(U_ID, "u_User",AuditingState.Success);
					}
				}
				// Success message. PageError 1 is set on both the success and the failure paths,
				// so it only says that a message box should show.
				pageinfo.PageError = 1;
				pageinfo.MsgboxText = " 资料完善成功！\n 系统会在2秒后自动跳转到指定页面！";
				// Appends to any existing Meta markup a refresh tag that loads user/index after 2
				// seconds. MsgboxURL points to the same page for a manual click.
				pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/index." + config.Suffix + "\"> ";
				pageinfo.MsgboxURL = "" + config.WebURL + "user/index." + config.Suffix + "";
			}
			else
			{
				// Negative Update result: show the error text and point the message box at
				// user/personalinfo. No session refresh or audit change happens.
				pageinfo.PageError = 1;
				pageinfo.MsgboxText = "填写资料错误！";
				pageinfo.MsgboxURL = "" + config.WebURL + "user/personalinfo." + config.Suffix + "";
			}
		}
	}
}
