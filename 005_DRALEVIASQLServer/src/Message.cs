/*
 * Stores messages between members. Insert sends every field to the XYP_InsertMessage stored
 * procedure, and GetItem reads one row back with NULL columns turned into defaults. Two update
 * methods each set one flag on a single message, and Deletes removes several messages at once from
 * a comma-separated id list.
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
    /// 留言数据访问类（u_Message）
    /// </summary>
    public class Message : IMessage
    {
        public MessageInfo GetItem(long id)
        {
            // The id is a long, so the joined condition is a plain number: 42 gives "where
            // M_ID=42".
            DataRow row = MemberRows.First("u_Message", "where M_ID=" + id);
            if (row == null)
                return null;
            MessageInfo info = new MessageInfo();
            info.M_ID = id;
            info.U_ID = MemberRows.Long(row, "U_ID");
            info.UR_ID = MemberRows.Long(row, "UR_ID");
            info.M_Title = MemberRows.Str(row, "M_Title");
            info.M_Content = MemberRows.Str(row, "M_Content");
            // M_AddTime uses Convert directly, so a NULL time throws instead of defaulting.
            info.M_AddTime = Convert.ToDateTime(row["M_AddTime"]);
            info.M_HasReply = MemberRows.Bool(row, "M_HasReply");
            // Area_ID, M_RecverType and M_UserType, which Insert sends, are not read back here.
            info.M_CompanyName = MemberRows.Str(row, "M_CompanyName");
            info.M_UserName = MemberRows.Str(row, "M_UserName");
            info.M_Sex = MemberRows.Bool(row, "M_Sex");
            info.M_PHMa = MemberRows.Str(row, "M_PHMa");
            info.M_FHM = MemberRows.Str(row, "M_FHM");
            info.M_Moblie = MemberRows.Str(row, "M_Moblie");
            info.M_Email = MemberRows.Str(row, "M_Email");
            info.M_Adress = MemberRows.Str(row, "M_Adress");
            info.M_SenderType = MemberRows.Str(row, "M_SenderType");
            info.M_Restore = MemberRows.Bool(row, "M_Restore");
            return info;
        }

        public int Insert(MessageInfo info)
        {
            // Strings fall back to empty, but a null Area_ID is sent as DBNull so the column gets
            // NULL; the cast to object lets ?? choose DBNull.Value.
            SqlParameter[] parms = {
                new SqlParameter("@U_ID", info.U_ID),
                new SqlParameter("@UR_ID", info.UR_ID),
                new SqlParameter("@M_Title", info.M_Title ?? ""),
                new SqlParameter("@M_Content", info.M_Content ?? ""),
                new SqlParameter("@M_CompanyName", info.M_CompanyName ?? ""),
                new SqlParameter("@M_UserName", info.M_UserName ?? ""),
                new SqlParameter("@M_Sex", info.M_Sex),
                new SqlParameter("@M_PHMa", info.M_PHMa ?? ""),
                new SqlParameter("@M_FHM", info.M_FHM ?? ""),
                new SqlParameter("@M_Moblie", info.M_Moblie ?? ""),
                new SqlParameter("@M_Email", info.M_Email ?? ""),
                new SqlParameter("@M_Adress", info.M_Adress ?? ""),
                new SqlParameter("@Area_ID", (object)info.Area_ID ?? DBNull.Value),
                new SqlParameter("@M_SenderType", info.M_SenderType ?? ""),
                new SqlParameter("@M_RecverType", info.M_RecverType ?? ""),
                new SqlParameter("@M_UserType", info.M_UserType),
                new SqlParameter("@M_Restore", info.M_Restore)
            };
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertMessage", parms);
        }

        public int Deletes(string ids)
        {
            return MemberRows.Delete("u_Message", "where M_ID in (" + MemberRows.IdList(ids) + ")");
        }

        public int Update(long id)
        {
            // Only sets M_HasReply to 1; nothing in this class sets it back.
            return SqlHelper.ExecuteNonQuery(CommandType.Text, "update u_Message set M_HasReply=1 where M_ID=@M_ID", new SqlParameter("@M_ID", id));
        }

        public int UpdateMess(long id)
        {
            // The same single-row update as Update, but on the M_Restore flag.
            return SqlHelper.ExecuteNonQuery(CommandType.Text, "update u_Message set M_Restore=1 where M_ID=@M_ID", new SqlParameter("@M_ID", id));
        }
    }
}
