using System;
using DRALEVIA.Configuration;

namespace DRALEVIA.Page.service
{
	/// <summary>
	///模糊搜索页面
	/// </summary>
    public class sort : ForeBasePage
    {
        /// <summary>
        /// 页面初始化事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        } 
    }
}
