using System.Data;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 供应信息
    /// </summary>
    public class Supply
    {
        private static readonly ISupply dal = DataAccess.CreateSupply();

        /// <summary>
        /// 相关产品：同一会员已审核的其他供应信息，最新的 num 条（SD_ID、SD_Title、S_URL、At_Path）
        /// </summary>
        public DataTable GetAboutSellInfo(long infoId, int num)
        {
            return dal.GetAboutSellInfo(infoId, num);
        }
    }
}
