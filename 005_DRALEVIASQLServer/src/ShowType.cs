/*
 * Exhibition categories in i_ShowType, kept as a tree. The work is delegated to one shared
 * TypeRows built with prefix "SHT", so the columns are SHT_ID, SHT_Name, SHT_ParentID and SHT_BID
 * plus ModuleName. Each method forwards to TypeRows, and GetItem also maps the row into a
 * ShowTypeInfo.
 */
using System.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 展会类别数据访问类（i_ShowType）
    /// </summary>
    public class ShowType : IShowType
    {
        /// <summary>
        /// One static instance serves all ShowType objects; it holds only the table name and
        /// prefix, which never change.
        /// </summary>
        private static readonly TypeRows rows = new TypeRows("i_ShowType", "SHT");

        public int Insert(ShowTypeInfo info)
        {
            // Returns -1 when the same name already exists under the same parent and module, as
            // checked in TypeRows.Insert.
            return rows.Insert(info.SHT_Name, info.SHT_ParentID, info.SHT_BID, info.ModuleName);
        }

        public int Update(ShowTypeInfo info)
        {
            // No duplicate check is made on update; the result is the affected row count.
            return rows.Update(info.SHT_ID, info.SHT_Name, info.SHT_ParentID, info.SHT_BID, info.ModuleName);
        }

        /// <summary>
        /// 取类别，没有时为 null
        /// </summary>
        public ShowTypeInfo GetItem(long id)
        {
            DataRow row = rows.GetRow(id);
            if (row == null)
                return null;
            ShowTypeInfo info = new ShowTypeInfo();
            info.SHT_ID = id;
            info.SHT_Name = MemberRows.Str(row, "SHT_Name");
            info.SHT_ParentID = MemberRows.Long(row, "SHT_ParentID");
            info.SHT_BID = MemberRows.Long(row, "SHT_BID");
            info.ModuleName = MemberRows.Str(row, "ModuleName");
            return info;
        }

        public int Delete(string ids)
        {
            return rows.Delete(ids);
        }

        public int IsHaveSonType(string ids)
        {
            // Returns the number of child categories under the listed ids, so 0 means none of them
            // has children.
            return rows.IsHaveSonType(ids);
        }

        public DataTable GetDataTable(string where, string order)
        {
            // where and order are passed on unchanged to MemberRows.Select.
            return rows.GetDataTable(where, order);
        }
    }
}
