/*
 * Reads the category trees of several modules through one lookup table, tables, which gives each
 * module's category table, column prefix and parent column. GetClassPath walks from a category up
 * through its parents one query at a time and builds the path top-down. GetClasses lists a
 * module's whole table under uniform column names. Module names match regardless of case, and an
 * unknown module yields an empty table instead of an error.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 各模块信息类别的共同读取；模块（offer、machining、investment、service、exhibition，资讯频道 news）对应的类别表、列前缀与上级列见 tables
    /// </summary>
    public class XYClass : IXYClass
    {
        /// <summary>
        /// Each entry is {table, prefix, parent column}. The id and name columns are formed as
        /// prefix + "_ID" and prefix + "_Name", so a new module needs a table following that
        /// pattern.
        /// </summary>
        private static readonly Dictionary<string, string[]> tables = new Dictionary<string, string[]>(System.StringComparer.OrdinalIgnoreCase) {
            { "offer", new[] { "i_ProductType", "PT", "PT_ParentID" } },
            { "machining", new[] { "i_MachiningType", "MT", "MT_ParentID" } },
            { "investment", new[] { "i_InviteBusinessType", "IT", "IT_ParentID" } },
            { "service", new[] { "i_ServiceType", "ST", "ST_ParentID" } },
            { "exhibition", new[] { "i_ShowType", "SHT", "SHT_ParentID" } },
            { "news", new[] { "n_NewsTitleInfo", "NT", "NT_PID" } },
            { "job", new[] { "b_Post", "P", "P_ParentID" } }
        };

        /// <summary>
        /// 类别及其各级上级（列 ID、Name），从顶级到本级；模块或类别未知时为空表
        /// </summary>
        public DataTable GetClassPath(string moduleName, long typeId)
        {
            DataTable path = new DataTable();
            path.Columns.Add("ID", typeof(long));
            path.Columns.Add("Name", typeof(string));
            string[] t;
            if (!tables.TryGetValue(moduleName ?? "", out t))
                return path;
            // At most 10 levels are read, which also ends the walk if parent links form a cycle.
            // The walk also stops when the parent id is 0 or less or a row is missing.
            for (int depth = 0; typeId > 0 && depth < 10; depth++)
            {
                DataRow row = MemberRows.First(t[0], "where " + t[1] + "_ID=" + typeId);
                if (row == null)
                    break;
                // Each parent is inserted at index 0, so the finished table runs from the top
                // level down. For example, starting at 12, whose parent is 3, whose parent is 0,
                // gives rows 3 then 12.
                path.Rows.InsertAt(path.NewRow(), 0);
                path.Rows[0]["ID"] = typeId;
                path.Rows[0]["Name"] = MemberRows.Str(row, t[1] + "_Name");
                typeId = MemberRows.Long(row, t[2]);
            }
            return path;
        }

        /// <summary>
        /// 重新统计类别下的信息数：公司类别（u_UserType.UT_InfoNum）数其企业会员
        /// </summary>
        public void UpdateInfoCount(SortType sortType, long typeId)
        {
            SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateUserTypeInfoCount", new SqlParameter("@UT_ID", typeId));
        }

        /// <summary>
        /// 模块的全部类别（列 ID、Name、ParentID），按编号排序；模块未知时为空表
        /// </summary>
        public DataTable GetClasses(string moduleName)
        {
            string[] t;
            if (!tables.TryGetValue(moduleName ?? "", out t))
                return new DataTable();
            // Columns are aliased to ID, Name and ParentID so callers read every module the same
            // way. Rows come back in id order.
            return SqlHelper.ExecuteTable("select " + t[1] + "_ID as ID, " + t[1] + "_Name as Name, " + t[2] + " as ParentID from " + t[0] + " order by " + t[1] + "_ID");
        }
    }
}
