using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 供应信息数据访问类（i_Supply，视图 XYV_Supply）
    /// </summary>
    public class Supply : ISupply
    {
        public DataTable GetAboutSellInfo(long infoId, int num)
        {
            return SqlHelper.ExecuteTable(CommandType.Text,
                "select top " + num + " SD_ID, SD_Title, S_URL, At_Path from XYV_Supply where AuditingState=1 and SD_ID<>@SD_ID"
                + " and U_ID=(select U_ID from i_Supply where SD_ID=@SD_ID) order by SD_PublishDate desc",
                new SqlParameter("@SD_ID", infoId));
        }
    }
}
