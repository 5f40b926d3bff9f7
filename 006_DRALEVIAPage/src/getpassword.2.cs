/*
 * Declares a page class with an empty constructor, so all its behaviour comes from BasePage.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
namespace DRALEVIA.Page
{
    public class GetPassword: BasePage 
    {
        public GetPassword()
        {

        }
    }
}
