/*
 * Online orders for supply items; Insert hands the order straight to the IOrderForm implementation
 * from DataAccess without checks.
 */
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 会员在线订购供应信息的订单
    /// </summary>
    public class OrderForm
    {
        private static readonly IOrderForm dal = DataAccess.CreateOrderForm();

        /// <summary>
        /// 保存订单，返回影响的行数
        /// </summary>
        public int Insert(OrderFormInfo info)
        {
            return dal.Insert(info);
        }
    }
}
