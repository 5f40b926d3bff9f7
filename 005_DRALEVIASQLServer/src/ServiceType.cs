/*
 * Service categories in i_ServiceType, kept as a tree. The work is delegated to one shared
 * TypeRows built with prefix "ST", so the columns are ST_ID, ST_Name, ST_ParentID and ST_BID plus
 * ModuleName. Each method forwards to TypeRows, and GetItem also maps the row into a
 * ServiceTypeInfo.
 */
using System.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 服务类别数据访问类（i_ServiceType）
    /// </summary>
    public class ServiceType : IServiceType
    {
        /// <summary>
        /// One static instance serves all ServiceType objects; it holds only the table name and
        /// prefix, which never change.
        /// </summary>
        private static readonly TypeRows rows = new TypeRows("i_ServiceType", "ST");

        public int Insert(ServiceTypeInfo info)
        {
            // Returns -1 when the same name already exists under the same parent and module, as
            // checked in TypeRows.Insert.
            return rows.Insert(info.ST_Name, info.ST_ParentID, info.ST_BID, info.ModuleName);
        }

        public int Update(ServiceTypeInfo info)
        {
            // No duplicate check is made on update; the result is the affected row count.
            return rows.Update(info.ST_ID, info.ST_Name, info.ST_ParentID, info.ST_BID, info.ModuleName);
        }

        /// <summary>
        /// 取类别，没有时为 null
        /// </summary>
        public ServiceTypeInfo GetItem(long id)
        {
            DataRow row = rows.GetRow(id);
            if (row == null)
                return null;
            ServiceTypeInfo info = new ServiceTypeInfo();
            info.ST_ID = id;
            info.ST_Name = MemberRows.Str(row, "ST_Name");
            info.ST_ParentID = MemberRows.Long(row, "ST_ParentID");
            info.ST_BID = MemberRows.Long(row, "ST_BID");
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
