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
        /// 写一条留言，返回影响的行数
        /// </summary>
        public int Insert(MessageInfo info)
        {
            return dal.Insert(info);
        }
    }
}
