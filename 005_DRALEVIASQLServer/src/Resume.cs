using System;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 简历（u_Resume）与投递的简历（u_JobResume）数据访问类
    /// </summary>
    public class Resume : IResume
    {
        public ResumeInfo GetItem(long userId)
        {
            DataRow row = MemberRows.First("u_Resume", "where U_ID=" + userId);
            if (row == null)
                return null;
            ResumeInfo info = new ResumeInfo();
            info.U_ID = userId;
            info.RE_Schoolage = MemberRows.Str(row, "RE_Schoolage");
            info.RE_JobYear = MemberRows.Str(row, "RE_JobYear");
            info.RE_Gyear = Convert.ToDateTime(row["RE_Gyear"]);
            info.RE_Intentadd = MemberRows.Str(row, "RE_Intentadd");
            return info;
        }

        public DataTable GetDataTable(long id)
        {
            return MemberRows.Select("u_JobResume", "where ER_ID=" + id, "");
        }

        public void UpdateLookTyep(long id, int lookType)
        {
            Update(id, "ER_LookType", lookType);
        }

        public int UpdateType(long id, int state)
        {
            return Update(id, "RE_Estate", state);
        }

        private static int Update(long id, string column, int value)
        {
            return SqlHelper.ExecuteNonQuery(CommandType.Text, "update u_JobResume set " + column + "=@Value where ER_ID=@ER_ID",
                new SqlParameter("@Value", value), new SqlParameter("@ER_ID", id));
        }
    }
}
