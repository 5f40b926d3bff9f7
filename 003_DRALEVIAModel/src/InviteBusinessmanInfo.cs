namespace DRALEVIA.Model
{
    /// <summary>
    /// 招商信息（i_InviteBusinessmanInfo）
    /// </summary>
    public class InviteBusinessmanInfo : BaseInfo
    {
        /// <summary>招商地区，"全国" 或城市</summary>
        public string A_Area { get; set; } = "";
        /// <summary>原有产品（品牌）</summary>
        public string QuondamProduct { get; set; } = "";
        /// <summary>对代理商的要求</summary>
        public string Demand { get; set; } = "";
        /// <summary>对代理商的支持</summary>
        public string Support { get; set; } = "";
        /// <summary>网址</summary>
        public string URL { get; set; } = "";
    }
}
