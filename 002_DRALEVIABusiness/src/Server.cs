using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 上传文件服务器：文件存放在 S_Path 下，以 S_URL + 路径访问
    /// </summary>
    public class Server
    {
        private static readonly IServer dal = DataAccess.CreateServer();

        /// <summary>
        /// 当前用于存放上传文件的服务器编号
        /// </summary>
        public int GetCurrentServerID()
        {
            return dal.GetCurrentServerID();
        }

        /// <summary>
        /// 取服务器；不存在时是各项为空的 ServerInfo
        /// </summary>
        public ServerInfo GetItem(int id)
        {
            return dal.GetItem(id) ?? new ServerInfo();
        }
    }
}
