/*
 * Plain data holder for one ad strip; strings default to empty, and a new strip defaults to text
 * type 1 and in use.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 广告条（b_AdInfo）：AP_ID 为所在的广告位类别，AD_Type 1 文字、2 图片、3 Flash
    /// </summary>
    public class AdPlaceInfo
    {
        public int AD_ID { get; set; }
        public int AP_ID { get; set; }
        public string AD_Name { get; set; } = "";
        public string AD_LinkURL { get; set; } = "";
        public int AD_Type { get; set; } = 1;
        public string AD_NoteText { get; set; } = "";
        public string AD_PicURL { get; set; } = "";
        public string AD_Alt { get; set; } = "";
        public bool AD_Isuse { get; set; } = true;
    }
}
