/*
 * Builds the SQL for any tree-shaped category table from a table name and a column prefix, so the
 * category classes share one set of insert, update, lookup, delete, child-count and listing code.
 * Table and prefix are fixed at construction and go into statements as text. Names, parent ids,
 * sort numbers and module names are sent as parameters.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 树形信息类别表（i_InviteBusinessType、i_MachiningType、i_ServiceType、i_ShowType）共用的读写：
    /// 列为 {前缀}_ID、{前缀}_Name、{前缀}_ParentID（0 为顶级）、{前缀}_BID（排序号）与 ModuleName
    /// </summary>
    internal class TypeRows
    {
        private readonly string table;
        /// <summary>
        /// Column prefix: "SHT" gives SHT_ID, SHT_Name, SHT_ParentID and SHT_BID.
        /// </summary>
        private readonly string p;

        public TypeRows(string table, string prefix)
        {
            this.table = table;
            p = prefix;
        }

        /// <summary>
        /// 添加类别；同一模块同一上级下已有同名类别时返回 -1
        /// </summary>
        public int Insert(string name, long parentId, long bid, string moduleName)
        {
            SqlParameter[] parms = Parms(0, name, parentId, bid, moduleName);
            // Counts rows with the same name, parent and module, and any match returns -1 before
            // inserting; with prefix "SHT" the query reads "select count(*) from i_ShowType where
            // SHT_Name=@Name and SHT_ParentID=@ParentID and ModuleName=@ModuleName".
            if (BrandType.Count("select count(*) from " + table + " where " + p + "_Name=@Name and " + p + "_ParentID=@ParentID and ModuleName=@ModuleName", parms) > 0)
                return -1;
            // A second Parms call gives the insert its own SqlParameter objects instead of reusing
            // those from the count; the id 0 is not used by the insert's columns.
            return SqlHelper.ExecuteNonQuery(CommandType.Text,
                "insert into " + table + " (" + p + "_Name, " + p + "_ParentID, " + p + "_BID, ModuleName) values (@Name, @ParentID, @BID, @ModuleName)",
                Parms(0, name, parentId, bid, moduleName));
        }

        public int Update(long id, string name, long parentId, long bid, string moduleName)
        {
            // Returns the affected row count, 0 when the id does not exist; no duplicate check is
            // made here.
            return SqlHelper.ExecuteNonQuery(CommandType.Text,
                "update " + table + " set " + p + "_Name=@Name, " + p + "_ParentID=@ParentID, " + p + "_BID=@BID, ModuleName=@ModuleName where " + p + "_ID=@ID",
                Parms(id, name, parentId, bid, moduleName));
        }

        private static SqlParameter[] Parms(long id, string name, long parentId, long bid, string moduleName)
        {
            // Null name and module are sent as "".
            return new SqlParameter[] {
                new SqlParameter("@ID", id), new SqlParameter("@Name", name ?? ""), new SqlParameter("@ParentID", parentId),
                new SqlParameter("@BID", bid), new SqlParameter("@ModuleName", moduleName ?? "")
            };
        }

        /// <summary>
        /// 编号为 id 的类别，没有时为 null
        /// </summary>
        public DataRow GetRow(long id)
        {
            // The id is a long written into the where clause; a missing row gives null to callers
            // such as ServiceType.GetItem.
            return MemberRows.First(table, "where " + p + "_ID=" + id);
        }

        public int Delete(string ids)
        {
            return MemberRows.Delete(table, "where " + p + "_ID in (" + MemberRows.IdList(ids) + ")");
        }

        /// <summary>
        /// 若干类别的下级类别数
        /// </summary>
        public int IsHaveSonType(string ids)
        {
            // Counts every row whose parent is in the list, so ids "3,5" with two children under 3
            // and one under 5 give 3.
            return BrandType.Count("select count(*) from " + table + " where " + p + "_ParentID in (" + MemberRows.IdList(ids) + ")");
        }

        public DataTable GetDataTable(string where, string order)
        {
            return MemberRows.Select(table, where, order);
        }
    }
}
