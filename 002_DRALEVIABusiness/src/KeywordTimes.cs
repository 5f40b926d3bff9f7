using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 关键字竞价批次
    /// </summary>
    public class KeywordTimes
    {
        private static readonly IKeywordTimes dal = DataAccess.CreateKeywordTimes();

        /// <summary>
        /// 添加批次；已有同标题批次时返回 -1
        /// </summary>
        public int Insert(KeywordTimesInfo info)
        {
            return dal.Insert(info);
        }

        public int Update(KeywordTimesInfo info)
        {
            return dal.Update(info);
        }

        public int Delete(string ids)
        {
            return dal.Delete(ids);
        }

        /// <summary>
        /// 批次的出价数（大于 0 时不能删除）
        /// </summary>
        public int GetEstate(long id)
        {
            return dal.GetEstate(id);
        }

        /// <summary>
        /// 取批次，没有时为 null
        /// </summary>
        public KeywordTimesInfo GetItem(long id)
        {
            return dal.GetItem(id);
        }

        /// <summary>
        /// 批次及其关键字、当前最高价、出价数、竞得会员（XYV_KeywordTimes）；where、order 含关键字
        /// </summary>
        public DataTable GetDataTable(string where, string order)
        {
            return dal.GetDataTable(where, order, "*", 0);
        }

        /// <summary>
        /// 同上，只取 fields 列的前 top 行（top 为 0 时不限）
        /// </summary>
        public DataTable GetDataTable(string where, string order, string fields, int top)
        {
            return dal.GetDataTable(where, order, fields, top);
        }

        /// <summary>
        /// 结束批次并结算：出价最高的三次出价各占一个排名，占位会员按其出价扣款（按网站设置从现金帐户或虚拟币帐户）。
        /// result 为各次出价的“会员编号$状态”，以 | 分隔：0 扣款成功，-1 余额不足，-2 该会员已占前面的排名（不再扣款）。
        /// 批次不存在或已结束时返回 -1
        /// </summary>
        public int SetKeywordTimesEnd(long id, ref string result)
        {
            return dal.SetKeywordTimesEnd(id, WebInfo.Instance.BidMoneyType, ref result);
        }
    }
}
