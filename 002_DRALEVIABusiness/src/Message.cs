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
    }
}
