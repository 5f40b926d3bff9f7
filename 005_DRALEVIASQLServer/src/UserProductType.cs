/*
 * Manages a company's product categories in XY_CompanyProductType. Insert and Update share Save,
 * which sends the id as an input-output parameter and reads it back after the procedure runs, so a
 * negative value can signal a rejected name. Delete first checks i_Supply and removes nothing
 * while any listed category is still referenced. UpdateInfoCount runs
 * XYP_UpdateCompanyProductTypeInfoCount for one member.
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
    /// 公司产品分类数据访问类（XY_CompanyProductType）
    /// </summary>
    public class UserProductType : IUserProductType
    {
        /// <summary>
        /// 添加分类；存储过程以输出参数 @ID 给出新编号，同名时给出 -1，此时返回 -1
        /// </summary>
        public int Insert(UserProductTypeInfo info)
        {
            return Save("XYP_InsertCompanyProductType", info);
        }

        public int Update(UserProductTypeInfo info)
        {
            return Save("XYP_UpdateCompanyProductType", info);
        }

        private static int Save(string procName, UserProductTypeInfo info)
        {
            SqlParameter id = new SqlParameter("@ID", SqlDbType.Int);
            // InputOutput lets Update send the existing id and Insert receive the new one through
            // the same parameter.
            id.Direction = ParameterDirection.InputOutput;
            id.Value = info.ID;
            int rows = SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, procName, id,
                new SqlParameter("@UserId", info.UserId), new SqlParameter("@Ptname", info.Ptname ?? ""));
            // id.Value is read only after ExecuteNonQuery returns. A DBNull result is treated like
            // a non-negative id, so the row count is returned.
            return id.Value != DBNull.Value && Convert.ToInt32(id.Value) < 0 ? -1 : rows;
        }

        /// <summary>
        /// 取分类，没有时为 null
        /// </summary>
        public UserProductTypeInfo GetItem(int id)
        {
            DataRow row = MemberRows.First("XY_CompanyProductType", "where ID=" + id);
            if (row == null)
                return null;
            UserProductTypeInfo info = new UserProductTypeInfo();
            info.ID = id;
            info.UserId = MemberRows.Long(row, "UserId");
            info.Ptname = MemberRows.Str(row, "Ptname");
            return info;
        }

        /// <summary>
        /// 分类下还有供应信息时不删，返回 -1
        /// </summary>
        public int Delete(string ids)
        {
            // The same id list feeds both the usage check and the delete, so both act on exactly
            // the same categories.
            string where = " in (" + MemberRows.IdList(ids) + ")";
            // If any listed category still has a row in i_Supply, nothing is deleted, not even the
            // unused ids. For example, ids 3,4 where only 4 is in use returns -1 and keeps both.
            if (MemberRows.First("i_Supply", "where companyproducttypeid" + where) != null)
                return -1;
            return MemberRows.Delete("XY_CompanyProductType", "where ID" + where);
        }

        public void UpdateInfoCount(long userId)
        {
            SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateCompanyProductTypeInfoCount", new SqlParameter("@UserId", userId));
        }
    }
}
