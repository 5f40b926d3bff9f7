/*
 * Finds which upload server is current and loads a server's URL and storage path from b_Server,
 * turning an app-relative "~/" path into a physical path when running inside a site.
 */
using System;
using System.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 上传文件服务器数据访问类（b_Server）
    /// </summary>
    public class Server : IServer
    {
        /// <summary>
        /// 当前用于存放上传文件的服务器编号，没有时为 0
        /// </summary>
        public int GetCurrentServerID()
        {
            // If several rows are flagged current, the one with the lowest S_ID wins; with none
            // flagged the result is 0.
            DataTable dt = MemberRows.Select("b_Server", "where S_IsCurrent=1", "order by S_ID");
            return dt.Rows.Count > 0 ? MemberRows.Int(dt.Rows[0], "S_ID") : 0;
        }

        /// <summary>
        /// 取服务器，没有时为 null；以 ~/ 开头的 S_Path 在网站中转为网站目录下的物理路径
        /// </summary>
        public ServerInfo GetItem(int id)
        {
            DataRow row = MemberRows.First("b_Server", "where S_ID=" + id);
            if (row == null)
                return null;
            ServerInfo info = new ServerInfo();
            info.S_ID = id;
            info.S_URL = MemberRows.Str(row, "S_URL");
            info.S_Path = MemberRows.Str(row, "S_Path");
            // 网站的应用目录（与 HttpRuntime.AppDomainAppPath 同源，但不启动 System.Web 的配置系统）
            string appPath = AppDomain.CurrentDomain.GetData(".appPath") as string;
            if (info.S_Path.StartsWith("~/") && appPath != null)
                info.S_Path = System.IO.Path.Combine(appPath, info.S_Path.Substring(2));
            return info;
        }
    }
}
