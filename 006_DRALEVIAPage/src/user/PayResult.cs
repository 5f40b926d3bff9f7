using DRALEVIA.Template;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Core;
namespace DRALEVIA.Page.user
{
    public enum PayResult
    {
        /// <summary>
        /// 支付正确
        /// </summary>
        Success = 0,
        /// <summary>
        /// 支付平台取出金额错误
        /// </summary>
        PalSuccess = 1,
        /// <summary>
        /// 订单错误
        /// </summary>
        OrderError = 2
    }
}
