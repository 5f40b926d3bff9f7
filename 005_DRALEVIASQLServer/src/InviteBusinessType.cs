/*
 * Maps categories onto a shared TypeRows instance set up for table i_InviteBusinessType with the
 * prefix IT. Every database call is delegated to that instance, and this class only copies
 * IT_Name, IT_ParentID, IT_BID and ModuleName between a row and InviteBusinessTypeInfo.
 */
using System.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 招商类别数据访问类（i_InviteBusinessType）
    /// </summary>
    public class InviteBusinessType : IInviteBusinessType
    {
        /// <summary>
        /// One static instance serves every InviteBusinessType object, all working on the same
        /// table and prefix.
        /// </summary>
        private static readonly TypeRows rows = new TypeRows("i_InviteBusinessType", "IT");

        public int Insert(InviteBusinessTypeInfo info)
        {
            return rows.Insert(info.IT_Name, info.IT_ParentID, info.IT_BID, info.ModuleName);
        }

        public int Update(InviteBusinessTypeInfo info)
        {
            return rows.Update(info.IT_ID, info.IT_Name, info.IT_ParentID, info.IT_BID, info.ModuleName);
        }

        /// <summary>
        /// 取类别，没有时为 null
        /// </summary>
        public InviteBusinessTypeInfo GetItem(long id)
        {
            // A null row from GetRow is passed on as a null result.
            DataRow row = rows.GetRow(id);
            if (row == null)
                return null;
            InviteBusinessTypeInfo info = new InviteBusinessTypeInfo();
            info.IT_ID = id;
            info.IT_Name = MemberRows.Str(row, "IT_Name");
            info.IT_ParentID = MemberRows.Long(row, "IT_ParentID");
            info.IT_BID = MemberRows.Long(row, "IT_BID");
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
