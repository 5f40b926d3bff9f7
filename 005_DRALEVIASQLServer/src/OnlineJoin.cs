/*
 * Reads, deletes and marks as replied the online franchise application rows in XY_OnlineJoin,
 * turning a row into an OnlineJoinInfo. Reads and deletes go through MemberRows helpers with the
 * id written into the where clause as text, while the reply flag is set with a parameterized
 * command.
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
    /// 在线加盟申请数据访问类（XY_OnlineJoin）
    /// </summary>
    public class OnlineJoin : IOnlineJoin
    {
        public int Delete(string ids)
        {
            // The comma list of ids goes through MemberRows.IdList before it is placed inside "in
            // (...)"; the result is whatever MemberRows.Delete returns.
            return MemberRows.Delete("XY_OnlineJoin", "where ID in (" + MemberRows.IdList(ids) + ")");
        }

        public OnlineJoinInfo GetItem(long id)
        {
            DataRow row = MemberRows.First("XY_OnlineJoin", "where ID=" + id);
            // A null row means no application has this ID, and null is returned instead of an
            // empty object.
            if (row == null)
                return null;
            // ID comes from the argument, not the row; AddTime uses Convert.ToDateTime directly,
            // so that column must hold a value for the mapping to succeed.
            return new OnlineJoinInfo
            {
                ID = id,
                InvestmentID = MemberRows.Long(row, "InvestmentID"),
                InfoUserID = MemberRows.Long(row, "InfoUserID"),
                UserID = MemberRows.Long(row, "UserID"),
                Title = MemberRows.Str(row, "Title"),
                InfoContent = MemberRows.Str(row, "InfoContent"),
                QuondamProduct = MemberRows.Str(row, "QuondamProduct"),
                AreaNames = MemberRows.Str(row, "AreaNames"),
                AddTime = Convert.ToDateTime(row["AddTime"]),
                HasReply = MemberRows.Bool(row, "HasReply")
            };
        }

        public void UpdateReply(long id)
        {
            // HasReply is only ever set to 1 in this class, and an unknown ID changes nothing
            // without any signal, since the row count is dropped.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "update XY_OnlineJoin set HasReply=1 where ID=@ID", new SqlParameter("@ID", id));
        }
    }
}
