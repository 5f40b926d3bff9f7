/*
 * Password recovery page with no behavior beyond its base page.
 */
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Template;

namespace DRALEVIA.Page
{
	public class getpassword : ForeBasePage
	{
        public getpassword()
		{
		}
	}
}
