/*
 * Maps processing categories onto the shared TypeRows helper, set up with the i_MachiningType
 * table and the "MT" prefix. Most methods pass straight through to it, but Update first reads the
 * stored row so that only the name changes.
 */
using System.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 加工类别数据访问类（i_MachiningType）
    /// </summary>
    public class MachiningType : IMachiningType
    {
        /// <summary>
        /// One static helper serves every instance.
        /// </summary>
        private static readonly TypeRows rows = new TypeRows("i_MachiningType", "MT");

        public int Insert(MachiningTypeInfo info)
        {
            return rows.Insert(info.MT_Name, info.MT_ParentID, info.MT_BID, info.ModuleName);
        }

        /// <summary>
        /// 修改类别名称（后台的加工类别编辑只给编号与名称），上级、MT_BID 与模块保持原值
        /// </summary>
        public int Update(MachiningTypeInfo info)
        {
            MachiningTypeInfo old = GetItem(info.MT_ID);
            // When GetItem finds no row, 0 is returned and nothing is written.
            return old == null ? 0 : rows.Update(info.MT_ID, info.MT_Name, old.MT_ParentID, old.MT_BID, old.ModuleName);
        }

        /// <summary>
        /// 取类别，没有时为 null
        /// </summary>
        public MachiningTypeInfo GetItem(long id)
        {
            DataRow row = rows.GetRow(id);
            if (row == null)
                return null;
            MachiningTypeInfo info = new MachiningTypeInfo();
            info.MT_ID = id;
            info.MT_Name = MemberRows.Str(row, "MT_Name");
            // A NULL parent or MT_BID reads as 0 through MemberRows.Long.
            info.MT_ParentID = MemberRows.Long(row, "MT_ParentID");
            info.MT_BID = MemberRows.Long(row, "MT_BID");
            info.ModuleName = MemberRows.Str(row, "ModuleName");
            return info;
        }

        public int Delete(string ids)
        {
            return rows.Delete(ids);
        }

        public int IsHaveSonType(string ids)
        {
            return rows.IsHaveSonType(ids);
        }

        public DataTable GetDataTable(string where, string order)
        {
            return rows.GetDataTable(where, order);
        }
    }
}
