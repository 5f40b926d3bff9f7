using System.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 职位类别数据访问类（b_Post）
    /// </summary>
    public class Post : IPost
    {
        public PostInfo GetItem(int id)
        {
            DataRow row = MemberRows.First("b_Post", "where P_ID=" + id);
            if (row == null)
                return null;
            PostInfo info = new PostInfo();
            info.P_ID = id;
            info.P_Name = MemberRows.Str(row, "P_Name");
            info.P_ParentID = MemberRows.Int(row, "P_ParentID");
            return info;
        }
    }
}
