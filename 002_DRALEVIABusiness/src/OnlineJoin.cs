/*
 * Forwards deletion, lookup and the viewed mark for online franchise applications to one
 * data-access object created when the class is first used; nothing is checked here.
 */
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 招商信息收到的在线加盟申请（XY_OnlineJoin，列表读视图 XYV_OnlineJoin）
    /// </summary>
    public class OnlineJoin
    {
        private static readonly IOnlineJoin dal = DataAccess.CreateOnlineJoin();

        /// <summary>
        /// 删除若干条申请（逗号分隔的编号），返回删除的条数
        /// </summary>
        public int Delete(string ids)
        {
            return dal.Delete(ids);
        }

        /// <summary>
        /// 取申请，没有时为 null
        /// </summary>
        public OnlineJoinInfo GetItem(long id)
        {
            return dal.GetItem(id);
        }

        /// <summary>
        /// 记下发布者已查看申请
        /// </summary>
        public void UpdateReply(long id)
        {
            // Takes a single id, unlike Delete, which takes a comma-separated list.
            dal.UpdateReply(id);
        }
    }
}
