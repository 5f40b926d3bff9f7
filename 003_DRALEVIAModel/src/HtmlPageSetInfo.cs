/*
 * Holds one settings row as seven pairs of a nullable flag and a nullable interval, one pair per
 * page kind. Because every member is nullable, a fresh instance reports each kind as unset rather
 * than as off or as zero minutes.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 静态页自动生成的设置（b_HTMLPageSet）：各项是否自动生成（未设为 null）与间隔分钟
    /// </summary>
    public class HtmlPageSetInfo
    {
        public int HPS_ID { get; set; }
        public bool? HPS_Index { get; set; }
        public int? HPS_Indextime { get; set; }
        public bool? HPS_Supply { get; set; }
        public int? HPS_Supplytime { get; set; }
        public bool? HPS_Demand { get; set; }
        public int? HPS_Demandtime { get; set; }
        public bool? HPS_Bussiness { get; set; }
        public int? HPS_Bussinesstime { get; set; }
        public bool? HPS_Corporation { get; set; }
        public int? HPS_Corporationtime { get; set; }
        public bool? HPS_Address { get; set; }
        public int? HPS_Addresstime { get; set; }
        public bool? HPS_Engage { get; set; }
        public int? HPS_Engagetime { get; set; }
    }
}
