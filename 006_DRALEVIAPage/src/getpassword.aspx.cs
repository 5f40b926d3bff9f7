/*
 * Adds nothing to ForeBasePage; every behaviour of this page is inherited.
 */
using DRALEVIA.Template;

namespace DRALEVIA.Page
{
    public class getpassword : ForeBasePage
    {
    }
}
