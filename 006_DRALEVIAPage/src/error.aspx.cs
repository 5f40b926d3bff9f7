/*
 * Error page with no members of its own; all its behavior comes from ForeBasePage.
 */
namespace DRALEVIA.Page
{
    public class error : ForeBasePage
    {
    }
}
