using System;
using System.Data;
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
            DataRow row = MemberRows.First("u_Message", "where M_ID=" + id);
            if (row == null)
                return null;
            MessageInfo info = new MessageInfo();
            info.M_ID = id;
            info.U_ID = MemberRows.Long(row, "U_ID");
            info.UR_ID = MemberRows.Long(row, "UR_ID");
            info.M_Title = MemberRows.Str(row, "M_Title");
            info.M_Content = MemberRows.Str(row, "M_Content");
            info.M_AddTime = Convert.ToDateTime(row["M_AddTime"]);
            info.M_HasReply = MemberRows.Bool(row, "M_HasReply");
            info.M_CompanyName = MemberRows.Str(row, "M_CompanyName");
            info.M_UserName = MemberRows.Str(row, "M_UserName");
            info.M_Sex = MemberRows.Bool(row, "M_Sex");
            info.M_PHMa = MemberRows.Str(row, "M_PHMa");
            info.M_FHM = MemberRows.Str(row, "M_FHM");
            info.M_Moblie = MemberRows.Str(row, "M_Moblie");
            info.M_Email = MemberRows.Str(row, "M_Email");
            info.M_Adress = MemberRows.Str(row, "M_Adress");
            return info;
        }
    }
}
