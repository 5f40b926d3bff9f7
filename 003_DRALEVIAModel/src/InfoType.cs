/*
 * Five kinds numbered 0 to 4; SupplyInfo is an alias, so it is equal to Supply in comparisons,
 * switches and casts to int.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 刷新信息时的信息种类；同值的名字是同一种类
    /// </summary>
    public enum InfoType
    {
        /// <summary>供应（i_Supply）</summary>
        Supply = 0,
        SupplyInfo = Supply,
        /// <summary>加工（i_Demand）</summary>
        Exchange = 1,
        /// <summary>招商（i_InviteBusinessmanInfo）</summary>
        TwoHand = 2,
        /// <summary>服务（i_ServiceInfo）</summary>
        Service = 3,
        /// <summary>招聘（i_Engageinfo）</summary>
        Job = 4
    }
}
