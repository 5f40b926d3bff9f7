/*
 * Holds one grade's limits and switches: counts for which the notes give 0 as unlimited, and
 * fifteen boolean permission flags. Every flag defaults to false, so a new instance grants nothing
 * until it is loaded.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 会员等级的权限（u_UserGradePopedom）
    /// </summary>
    public class UserGradePopedomInfo
    {
        /// <summary>
        /// Id of the grade this permission row belongs to; 0 until assigned.
        /// </summary>
        public int UG_ID { get; set; }
        /// <summary>限制发布条数的天数，0 不限</summary>
        public int LimitDate { get; set; }
        /// <summary>LimitDate 天内每个模块可发布的信息条数</summary>
        public int InfoNum { get; set; }
        /// <summary>可查看联系方式的公司数，0 不限</summary>
        public int SeeContactsNum { get; set; }
        /// <summary>每条信息可上传的图片数</summary>
        public int UploadPicNum { get; set; }
        /// <summary>一次可刷新的信息条数</summary>
        public int UGP_RefubishNum { get; set; }
        /// <summary>
        /// The flags start false, so a value that was never loaded denies the feature.
        /// </summary>
        public bool UGP_IsMessage { get; set; }
        /// <summary>
        /// LoginUserInfo.iscompanyprotype is described as depending on the grade having the shop
        /// permission.
        /// </summary>
        public bool UGP_IsShop { get; set; }
        public bool UGP_IsPayMent { get; set; }
        public bool UGP_IsSupplyLinkMathod { get; set; }
        public bool UGP_IsBuyLinkMathod { get; set; }
        public bool UGP_IsSupplyMachiningLinkMathod { get; set; }
        public bool UGP_IsBuyMachiningLinkMathod { get; set; }
        public bool UGP_IsBuinessLinkMathod { get; set; }
        public bool UGP_IsSurrogateLinkMathod { get; set; }
        public bool UGP_IsSupplyServerLinkMathod { get; set; }
        public bool UGP_IsBuyServerLinkMathod { get; set; }
        public bool UGP_IsExhibtionLinkMathod { get; set; }
        public bool UGP_IsBrandLinkMathod { get; set; }
        public bool UGP_IsJobLinkMathod { get; set; }
        public bool UGP_IsCompanyLinkMathod { get; set; }
    }
}
