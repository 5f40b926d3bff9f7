/*
 * Returns every row of b_Mode with no filter, ordered by Mode_ID.
 */
using System.Data;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 经营模式数据访问类（b_Mode）
    /// </summary>
    public class Mode : IMode
    {
        /// <summary>
        /// 全部经营模式（Mode_ID、Mode_Name）
        /// </summary>
        public DataTable GetDataTable()
        {
            return MemberRows.Select("b_Mode", "", "order by Mode_ID");
        }
    }
}
