/*
 * Keeps a tree of brand categories in XY_BrandType, where ParentID links a row to its parent.
 * Insert and Update first run a duplicate-name check through Exists, which builds its count query
 * on Count, and call the stored procedure only when no clash is found. IsHaveSonType and
 * HasSubBrand count child categories and brands (u_Barnd.PT_ID) that point at the given
 * categories. Delete does not check either count itself.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 品牌类别数据访问类（XY_BrandType）；FullID、FullName 由存储过程以上级类别的路径加上本级得出
    /// </summary>
    public class BrandType : IBrandType
    {
        /// <summary>
        /// 添加类别；同一上级下已有同名类别时返回 -1
        /// </summary>
        public int Insert(BrandTypeInfo info)
        {
            // The check is limited to siblings by ParentID, so one name may appear under different
            // parents. For example, 'A' under ParentID 3 clashes only with another 'A' whose
            // ParentID is 3.
            if (Exists(info.Name, "ParentID=@ParentID", new SqlParameter("@ParentID", info.ParentID)))
                return -1;
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertBrandType",
                new SqlParameter("@Name", info.Name ?? ""), new SqlParameter("@ParentID", info.ParentID));
        }

        /// <summary>
        /// 修改类别名称；同一上级下已有另一个同名类别时返回 -1
        /// </summary>
        public int Update(BrandTypeInfo info)
        {
            // ID<>@ID leaves the row itself out, so keeping a category's current name is not a
            // clash. If the ID does not exist, the subquery yields NULL, no row matches and the
            // procedure still runs.
            if (Exists(info.Name, "ID<>@ID and ParentID=(select ParentID from XY_BrandType where ID=@ID)", new SqlParameter("@ID", info.ID)))
                return -1;
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateBrandType",
                new SqlParameter("@Name", info.Name ?? ""), new SqlParameter("@ID", info.ID));
        }

        private static bool Exists(string name, string where, SqlParameter parm)
        {
            return Count("select count(*) from XY_BrandType where Name=@Name and " + where, new SqlParameter("@Name", name ?? ""), parm) > 0;
        }

        /// <summary>
        /// 取类别，没有时为 null
        /// </summary>
        public BrandTypeInfo GetItem(int id)
        {
            DataRow row = MemberRows.First("XY_BrandType", "where ID=" + id);
            if (row == null)
                return null;
            BrandTypeInfo info = new BrandTypeInfo();
            info.ID = id;
            info.Name = MemberRows.Str(row, "Name");
            info.ParentID = MemberRows.Int(row, "ParentID");
            info.FullID = MemberRows.Str(row, "FullID");
            info.FullName = MemberRows.Str(row, "FullName");
            return info;
        }

        public int Delete(string ids)
        {
            return MemberRows.Delete("XY_BrandType", "where ID in (" + MemberRows.IdList(ids) + ")");
        }

        /// <summary>
        /// 若干类别的下级类别数
        /// </summary>
        public int IsHaveSonType(string ids)
        {
            // Counts direct children only, summed over every id in the list.
            return Count("select count(*) from XY_BrandType where ParentID in (" + MemberRows.IdList(ids) + ")");
        }

        /// <summary>
        /// 属于若干类别的品牌数
        /// </summary>
        public int HasSubBrand(string ids)
        {
            return Count("select count(*) from u_Barnd where PT_ID in (" + MemberRows.IdList(ids) + ")");
        }

        /// <summary>
        /// 计数查询的结果
        /// </summary>
        internal static int Count(string sql, params SqlParameter[] parms)
        {
            // Reads the first column of the first row, so sql must return at least one row, as a
            // count(*) query does.
            return Convert.ToInt32(SqlHelper.ExecuteTable(CommandType.Text, sql, parms).Rows[0][0]);
        }
    }
}
