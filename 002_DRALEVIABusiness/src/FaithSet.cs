/*
 * Reads and writes the single settings row for rewards and penalties in faith value and virtual
 * money, forwarding each call to the data access layer without checks.
 */
using System.Data;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 诚信值与虚拟币的奖惩设置（只有一条）
    /// </summary>
    public class FaithSet
    {
        private static readonly IFaithSet dal = DataAccess.CreateFaithSet();

        public int Insert(FaithSetInfo info)
        {
            return dal.Insert(info);
        }

        public int Update(FaithSetInfo info)
        {
            return dal.Update(info);
        }

        /// <summary>
        /// 设置（b_FaithSet 的行）
        /// </summary>
        public DataTable GetDataTable()
        {
            return dal.GetDataTable();
        }
    }
}
