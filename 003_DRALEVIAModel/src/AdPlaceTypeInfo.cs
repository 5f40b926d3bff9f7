/*
 * Holds one ad-place category row; the string fields start empty, so a new object never has null
 * names.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 广告位类别（b_AdPlaceType）：AT_PID 为上级类别，0 为根类别
    /// </summary>
    public class AdPlaceTypeInfo
    {
        public int AT_ID { get; set; }
        public string AT_Name { get; set; } = "";
        public int AT_PID { get; set; }
        public string AT_Alt { get; set; } = "";
    }
}
