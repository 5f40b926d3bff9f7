using System;
using System.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 会员虚拟币帐户数据访问类（u_UserFictitiouCount）
    /// </summary>
    public class UserFictitiouCount : IUserFictitiouCount
    {
        public UserFictitiouCountInfo GetItem(long userId)
        {
            DataRow row = MemberRows.First("u_UserFictitiouCount", "where U_ID=" + userId);
            if (row == null)
                return null;
            UserFictitiouCountInfo info = new UserFictitiouCountInfo();
            info.C_ID = MemberRows.Long(row, "C_ID");
            info.U_ID = userId;
            info.C_SumMoney = Convert.ToDecimal(row["C_SumMoney"]);
            info.C_LeftMoney = Convert.ToDecimal(row["C_LeftMoney"]);
            return info;
        }
    }
}
