/*
 * Defines the not-found page, which adds nothing to the behaviour it inherits from BasePage.
 */
using DRALEVIA.Template;
using DRALEVIA.Core;
namespace DRALEVIA.Page
{
    public class Page404 : BasePage
    {
        public Page404()
            : base()
        { }
      
    }
}
