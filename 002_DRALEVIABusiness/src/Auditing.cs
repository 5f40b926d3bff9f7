using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 审核：每条被审核的行（表名 + 编号）有一条审核记录
    /// </summary>
    public class Auditing
    {
        private static readonly IAuditing dal = DataAccess.CreateAuditing();

        /// <summary>
        /// 取某行的审核记录，没有时为 null
        /// </summary>
        /// <param name="descTabId">被审核行的编号</param>
        /// <param name="descTabName">被审核行所在的表，如 u_User、i_Supply</param>
        public AuditingInfo GetItem(string descTabId, string descTabName)
        {
            return dal.GetItem(descTabId, descTabName);
        }

        /// <summary>
        /// 保存审核结果与意见（A_Reason、A_Advice）
        /// </summary>
        public int Update(AuditingInfo info)
        {
            return dal.Update(info);
        }

        /// <summary>
        /// 设置某行的审核状态：通过、未通过或等待审核
        /// </summary>
        public void UpdatesAuditing(long descTabId, string descTabName, AuditingState state)
        {
            dal.UpdatesAuditing(descTabId, descTabName, ToAudited(state));
        }

        /// <summary>
        /// 审核状态在 A_IsAudited 中的值：通过 true，未通过 false，等待审核 null
        /// </summary>
        internal static bool? ToAudited(AuditingState state)
        {
            if (state == AuditingState.Wait)
                return null;
            return state == AuditingState.Pass;
        }
    }
}
