/*
 * Defines the login page; its constructor only runs the BasePage constructor and adds no logic.
 */
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Business;
namespace DRALEVIA.Page
{
    public class Login : BasePage
    {
        public Login()
            : base()
        {
        }
    }
}
