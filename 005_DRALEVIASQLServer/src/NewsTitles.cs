/*
 * Reads one news channel by id from n_NewsTitleInfo, returning null when no such row exists.
 */
using System.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 资讯频道数据访问类（n_NewsTitleInfo）
    /// </summary>
    public class NewsTitles : INewsTitles
    {
        public NewsTitlesInfo GetItem(int id)
        {
            DataRow row = MemberRows.First("n_NewsTitleInfo", "where NT_ID=" + id);
            if (row == null)
                return null;
            NewsTitlesInfo info = new NewsTitlesInfo();
            // NT_ID itself is not copied into the result. NULL text columns read as empty, and a
            // NULL NT_PID reads as 0.
            info.NT_Name = MemberRows.Str(row, "NT_Name");
            info.NT_PID = MemberRows.Int(row, "NT_PID");
            info.NT_TempletFolderAddress = MemberRows.Str(row, "NT_TempletFolderAddress");
            info.DomainName = MemberRows.Str(row, "NT_DomainName");
            info.HTMLPage = MemberRows.Str(row, "NT_HTMLPage");
            return info;
        }
    }
}
