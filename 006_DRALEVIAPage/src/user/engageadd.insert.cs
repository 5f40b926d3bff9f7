/*
 * Turns a member's job-posting form into a Model.Engageinfo and saves it through the business
 * layer. Blank text fields become "", and a bad date or head count falls back to a default. If the
 * site grants virtual money for posting, the member is credited before the insert, so the credit
 * is given whatever the insert returns. A successful insert is put into auditing when the site
 * audits new posts, and then the member is sent to the job list. A failed insert shows a message
 * box that points to the same list.
 */
#region
using System;
using DRALEVIA.Business;
using DRALEVIA.Core;
using Model = DRALEVIA.Model;
#endregion
namespace DRALEVIA.Page.user
{
   // engageadd.cs 的另一半：字段 eu、ur、tephone、fax 与 OnLoad、GetUser 在 engageadd.cs 中
   public partial class engageadd: UserBasePage{
        protected Model.UserFirendLinkinfo link = new Model.UserFirendLinkinfo();

        public void Insert()
        {

            // Filled by BLL.Insert through its out argument with the new record's id; the auditing
            // call below needs that id.
            long contactid = 0;
            Model.Engageinfo model = new Model.Engageinfo();
            
            if (XYRequest.GetFormString("EI_Job") != "")
            {
                model.JobTitle = XYRequest.GetFormString("EI_Job");

            }
            else
            {
                model.JobTitle = "";
            };
            if (XYRequest.GetFormString("EI_Branch") != "")
            {
                model.JobBranch = XYRequest.GetFormString("EI_Branch");

            }
            else
            {
                model.JobBranch = "";
            };
            // A blank field leaves EndDate as the model set it. A text that Convert.ToDateTime
            // cannot parse is replaced by the current time instead of failing the post.
            if (XYRequest.GetFormString("EI_EndDate") != "")
            {
                try
                {
                    model.EndDate = Convert.ToDateTime(XYRequest.GetFormString("EI_EndDate"));
                }
                catch
                {
                    model.EndDate = DateTime.Now;
                }
            };
           

            if (XYRequest.GetFormString("EI_Type") != "")
            { 
                model.JobType=XYRequest.GetFormString("EI_Type");
            }
            else
            {
                model.JobType = "";
            };


            // A blank value leaves the model's default. A non-numeric value makes Convert.ToInt32
            // throw, unlike EI_Number below, which goes through TryParse.
            if (XYRequest.GetFormString("areatypeid") != "")
            {
                model.WorkAreaID = Convert.ToInt32(XYRequest.GetFormString("areatypeid"));
            };
            if (XYRequest.GetFormString("engageaid") != "")
            {
                model.PostId = Convert.ToInt32(XYRequest.GetFormString("engageaid"));
            };
           
            model.Request = XYRequest.GetFormString("EI_Request");
            model.Pay = XYRequest.GetFormString("EI_Pay");

            model.Education = XYRequest.GetFormString("EI_Eb");
            model.Age = XYRequest.GetFormString("EI_Age");
           
            model.Sex = XYRequest.GetFormString("EI_Sex");

            model.Experience = XYRequest.GetFormString("EI_Experience");

            model.Nationality = XYRequest.GetFormString("EI_Nationality");
             
            // A value that is not an int, such as "abc" or one beyond int range, is skipped, and
            // Number keeps its default.
            if (XYRequest.GetFormString("EI_Number") != "")
            {
                int number;
                if (int.TryParse(XYRequest.GetFormString("EI_Number"), out number))
                {
                    model.Number = number;
                }
            }

            model.UserId = userinfo.userid;


            // The credit runs before BLL.Insert, so the member gets it even when the insert below
            // fails.
            if (webInfo.IssueInfoAddWebMoney > 0)
            {
                //给会员【加分】= webInfo.IssueInfoAddWebMoney
                new UserFictitiouCount().UpdateUserFictitiouCount(userinfo.userid, Convert.ToDecimal(webInfo.IssueInfoAddWebMoney.ToString()));
            }

           DRALEVIA.Business.Engageinfo BLL = new DRALEVIA.Business.Engageinfo();
           int iret = BLL.Insert(model,out contactid);
            // Only a positive result counts as saved; zero or a negative value takes the
            // message-box branch.
            if (iret > 0)
            {
                // When the setting is on, the new row in i_engageinfo, found by contactid, is set
                // to AuditingState0 rather than left as inserted.
                if (webInfo.InsertInfoAuditingType)
                {
                    new DRALEVIA.Business.Auditing().UpdatesAuditing(contactid, "i_engageinfo",
                                                     Model.AuditingState.AuditingState0);
                }
                this.GotoPage(config.WebURL + "user/engagelist." + config.Suffix + "");
            }
            else
            {
                GotoMsgBoxPage("操作失败！", config.WebURL + "user/engagelist." + config.Suffix + "");
            }
            // Runs after both the redirect and the message-box branch, and reloads the member by
            // id.
            GetUser(userinfo.userid);              
        }



    }
    
}
