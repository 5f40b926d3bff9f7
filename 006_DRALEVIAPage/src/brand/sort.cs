using System;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Configuration;

namespace DRALEVIA.Page.brand
{
    /// <summary>
    /// 分类
    /// </summary>
	public class sort : ForeBasePage
	{
		#region 重写方法
		/// <summary>
		/// 页面初始化
		/// </summary>
		/// <param name="e">传递参数</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}
		#endregion
	}
}
