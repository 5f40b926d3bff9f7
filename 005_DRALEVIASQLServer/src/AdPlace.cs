/*
 * Deletes banner rows by a comma-separated id list, passing the list through MemberRows.IdList and
 * returning MemberRows.Delete's result.
 */
using DRALEVIA.IDateAccess;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 广告条数据访问类（b_AdInfo）
    /// </summary>
    public class AdPlace : IAdPlace
    {
        public int Delete(string ids)
        {
            return MemberRows.Delete("b_AdInfo", "where AD_ID in (" + MemberRows.IdList(ids) + ")");
        }
    }
}
