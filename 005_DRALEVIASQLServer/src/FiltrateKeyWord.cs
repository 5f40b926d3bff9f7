/*
 * Returns every row of b_FiltrateKeyWord ordered by FK_ID, through MemberRows.Select with an empty
 * filter.
 */
using System.Data;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 过滤词数据访问类（b_FiltrateKeyWord）
    /// </summary>
    public class FiltrateKeyWord : IFiltrateKeyWord
    {
        /// <summary>
        /// 全部过滤词（FK_Word、FK_Replace）
        /// </summary>
        public DataTable GetDataTable()
        {
            return MemberRows.Select("b_FiltrateKeyWord", "", "order by FK_ID");
        }
    }
}
