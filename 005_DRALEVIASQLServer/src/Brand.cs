/*
 * Reads and writes a member's brands in u_Barnd. Insert goes through a stored procedure that
 * returns the new B_ID as an output parameter. Update, read and delete use SQL text or MemberRows
 * helpers. BrandInfo maps InfoID to B_ID, SortID to PT_ID, Title to B_Type and InfoContent to
 * B_Remark.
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
    /// 品牌数据访问类（u_Barnd）
    /// </summary>
    public class Brand : IBrand
    {
        /// <summary>
        /// 添加品牌，id 返回新编号；同一会员已有同名品牌时返回 -1
        /// </summary>
        public int Insert(BrandInfo info, out long id)
        {
            // @B_ID is declared output only, so its Value is filled by the procedure during the
            // call and read back after it.
            SqlParameter newId = new SqlParameter("@B_ID", SqlDbType.BigInt);
            newId.Direction = ParameterDirection.Output;
            int result = SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertBrand",
                new SqlParameter("@U_ID", info.UserID), new SqlParameter("@PT_ID", info.SortID),
                new SqlParameter("@B_Type", info.Title ?? ""), new SqlParameter("@B_Remark", info.InfoContent ?? ""), newId);
            // A DBNull output becomes 0. A negative value turns the result into -1, so a caller
            // sees -1 whatever row count the procedure reported.
            id = newId.Value == DBNull.Value ? 0 : Convert.ToInt64(newId.Value);
            return id < 0 ? -1 : result;
        }

        public int Update(BrandInfo info)
        {
            // U_ID is not in the set list, so an update never moves a brand to another member. A
            // B_ID that matches nothing affects 0 rows.
            return SqlHelper.ExecuteNonQuery(CommandType.Text,
                "update u_Barnd set PT_ID=@PT_ID, B_Type=@B_Type, B_Remark=@B_Remark where B_ID=@B_ID",
                new SqlParameter("@PT_ID", info.SortID), new SqlParameter("@B_Type", info.Title ?? ""),
                new SqlParameter("@B_Remark", info.InfoContent ?? ""), new SqlParameter("@B_ID", info.InfoID));
        }

        /// <summary>
        /// 取品牌，没有时为 null
        /// </summary>
        public BrandInfo GetItem(long id)
        {
            // Only the first matching row is used. Addtime goes straight through
            // Convert.ToDateTime, which does not accept DBNull, so the column must hold a date.
            DataRow row = MemberRows.First("u_Barnd", "where B_ID=" + id);
            if (row == null)
                return null;
            BrandInfo info = new BrandInfo();
            info.InfoID = id;
            info.UserID = MemberRows.Long(row, "U_ID");
            info.SortID = MemberRows.Long(row, "PT_ID");
            info.Title = MemberRows.Str(row, "B_Type");
            info.InfoContent = MemberRows.Str(row, "B_Remark");
            info.PublishTime = Convert.ToDateTime(row["Addtime"]);
            return info;
        }

        public int Delete(string ids)
        {
            // MemberRows.IdList turns ids into the text spliced inside the in (...) list, and the
            // count from MemberRows.Delete is returned as is.
            return MemberRows.Delete("u_Barnd", "where B_ID in (" + MemberRows.IdList(ids) + ")");
        }
    }
}
