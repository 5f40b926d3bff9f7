/*
 * Exhibition leads: reads, inserts, deletes and queries go through IShow, and Insert is first
 * checked by the shared Leads rules. Audit results are written through Auditing, keyed by the
 * table name i_ShowInfo.
 */
using System.Data;
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 展会信息（i_ShowInfo）
    /// </summary>
    public class Show
    {
        private static readonly IShow dal = DataAccess.CreateShow();
        /// <summary>
        /// Key that ties audit records to this table in each Auditing call below.
        /// </summary>
        internal const string TabName = "i_ShowInfo";

        /// <summary>
        /// 取展会信息，没有时为 null
        /// </summary>
        public ShowInfo GetItem(long id)
        {
            return dal.GetItem(id);
        }

        /// <summary>
        /// 发布展会，id 返回新编号：标题为空或没有分类时返回 -2，同一会员已有同名展会时返回 -1，否则返回保存的行数。
        /// 新展会没有审核记录，等待后台审核（xymanage/ShowInfoManage/ShowInfoShow）
        /// </summary>
        public int Insert(ShowInfo info, out long id)
        {
            // Set first because an out parameter must be assigned before the early return.
            id = 0;
            if (!Leads.IsValid(info.Infotitle, info.Typeid))
                return Leads.Invalid;
            return dal.Insert(info, out id);
        }

        /// <summary>
        /// Passes the id string to IShow unchecked.
        /// </summary>
        public int Delete(string ids)
        {
            return dal.Delete(ids);
        }

        /// <summary>
        /// 视图 XYV_ShowInfo 中满足条件的行（含类别名、会员、审核记录 A_ID、A_IsAudited）
        /// </summary>
        public DataTable GetDataTable(string where, string order)
        {
            return dal.GetDataTable(where, order);
        }

        /// <summary>
        /// 修改已有的审核记录（编号 auditId）：通过或不通过，以及原因与建议
        /// </summary>
        public int SetIsAuditing(long auditId, long showId, bool isAudited, string reason, string advice)
        {
            AuditingInfo info = new AuditingInfo { A_ID = auditId, DescTabName = TabName, DescTabID = showId, A_IsAudited = isAudited, A_Reason = reason, A_Advice = advice };
            return new Auditing().Update(info);
        }

        /// <summary>
        /// 给还没有审核记录的展会写入审核结果、原因与建议
        /// </summary>
        public int AddIsAditing(long showId, bool isAudited, string reason, string advice)
        {
            Auditing auditing = new Auditing();
            // GetItem runs after UpdatesAuditing, and the reason and advice are saved only if it
            // then finds a record; otherwise the result is -1.
            auditing.UpdatesAuditing(showId, TabName, isAudited ? AuditingState.Pass : AuditingState.NoPass);
            AuditingInfo info = auditing.GetItem(showId.ToString(), TabName);
            if (info == null)
                return -1;
            info.A_Reason = reason;
            info.A_Advice = advice;
            return auditing.Update(info);
        }
    }
}
