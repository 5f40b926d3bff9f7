namespace DRALEVIA.Model
{
    /// <summary>
    /// 竞价关键字（k_KeywordInfo）：KI_Sign 为 true 时由管理员添加，false 时来自会员的搜索
    /// </summary>
    public class KeywordInfo
    {
        public int KI_ID { get; set; }
        public string KI_Name { get; set; } = "";
        public bool KI_Sign { get; set; }
    }
}
