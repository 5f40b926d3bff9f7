/*
 * Declares the error page class, which adds nothing to ForeBasePage.
 */
namespace DRALEVIA.Page
{
    using DRALEVIA.Configuration;
    using DRALEVIA.Page;
    using DRALEVIA.Template;

    public class error : ForeBasePage
    {
    }
}
