/*
 * Turns the key query value into an error message for the template: "003" gives a system error
 * text and "002" a database error text. Any other key, or a post, leaves err empty.
 */
using System;
using System.Web;
using DRALEVIA.Page;
using DRALEVIA.Core;

namespace DRALEVIA.Page.user
{
	/// <summary>
	/// 错误信息页面
	/// </summary>
	public class errinfo : UserBasePage
	{
		public string err = "";

		protected override void OnLoad(EventArgs e)
		{
            base.OnLoad(e);

			if(!(XYRequest.IsPost()))
			{
				if(XYRequest.GetQueryString("key")!="")
				{
					switch(XYRequest.GetQueryString("key"))
					{
						case "003":
							err= "系统错误！";
							break;
						case "002":
							err="数据库错误！";
							break;
						default:
							break;
					}
				}
			}
		}
	}
}
