/*
 * Declares a front-end page class derived from ForeBasePage that holds only an empty constructor.
 */
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Template;

namespace DRALEVIA.Page
{
	/// <summary>
	/// 找回密码；表单的处理见 getpassword.form.cs
	/// </summary>
	public partial class getpassword : ForeBasePage
	{
        public getpassword()
		{
		}
	}
}
