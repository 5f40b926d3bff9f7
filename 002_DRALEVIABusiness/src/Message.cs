/*
 * Forwards member-to-member message operations to a single shared data-access object. No method
 * adds checks, so ids and info reach the data layer exactly as given.
 */
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 会员之间的留言
    /// </summary>
    public class Message
    {
        private static readonly IMessage dal = DataAccess.CreateMessage();

        /// <summary>
        /// 取留言，没有时为 null
        /// </summary>
        public MessageInfo GetItem(long id)
        {
            return dal.GetItem(id);
        }

        /// <summary>
        /// 发送留言，返回影响的行数；新留言对接收者总是未查看
        /// </summary>
        public int Insert(MessageInfo info)
        {
            return dal.Insert(info);
        }

        /// <summary>
        /// 删除逗号分隔的多条留言，返回删除的行数，出错时为 -2
        /// </summary>
        public int Deletes(string ids)
        {
            return dal.Deletes(ids);
        }

        /// <summary>
        /// 接收者查看了留言
        /// </summary>
        public void Update(long id)
        {
            // Only the viewed state is set here; the replied state is set by UpdateMess, which is
            // a separate call.
            dal.Update(id);
        }

        /// <summary>
        /// 接收者回复了留言
        /// </summary>
        public void UpdateMess(long id)
        {
            dal.UpdateMess(id);
        }
    }
}
