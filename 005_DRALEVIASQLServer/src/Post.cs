/*
 * Reads, adds, updates and deletes job categories in b_Post, where each row names its parent
 * through P_ParentID. Insert and Update both build their parameters with Parms, and Insert refuses
 * a name that already exists under the same parent.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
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

        public int Insert(PostInfo info)
        {
            // Duplicate check: a name already used under the same parent makes Insert return -1
            // without writing; the @P_ID parameter in the array is simply not referenced by this
            // query.
            if (SqlHelper.ExecuteTable(CommandType.Text, "select P_ID from b_Post where P_Name=@P_Name and P_ParentID=@P_ParentID", Parms(info)).Rows.Count > 0)
                return -1;
            // A separate Parms call gives the insert its own SqlParameter objects, so none are
            // shared between the two commands; the result is the inserted row count.
            return SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into b_Post (P_Name, P_ParentID) values (@P_Name, @P_ParentID)", Parms(info));
        }

        public int Update(PostInfo info)
        {
            return SqlHelper.ExecuteNonQuery(CommandType.Text, "update b_Post set P_Name=@P_Name, P_ParentID=@P_ParentID where P_ID=@P_ID", Parms(info));
        }

        public int Delete(string ids)
        {
            return MemberRows.Delete("b_Post", "where P_ID in (" + MemberRows.IdList(ids) + ")");
        }

        private static SqlParameter[] Parms(PostInfo info)
        {
            // A null name is sent as an empty string; P_ID is sent as well, though the insert's
            // column list leaves it out.
            return new[] { new SqlParameter("@P_ID", info.P_ID), new SqlParameter("@P_Name", info.P_Name ?? ""), new SqlParameter("@P_ParentID", info.P_ParentID) };
        }
    }
}
