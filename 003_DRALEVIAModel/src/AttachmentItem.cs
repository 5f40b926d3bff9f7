/*
 * Lists what an attachment belongs to. Several names share each value, so any of them converts to
 * the same number and compares equal.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 附件所属的信息种类。同值的名字是同一种类；
    /// 附件行以 DescTabName（Business.Attachment.GetDescTabName 给出的表名）和 DescTabID 指向所属的行。
    /// </summary>
    public enum AttachmentItem
    {
        /// <summary>未归类的附件</summary>
        Attachment = 0,
        /// <summary>供应信息（i_Supply）</summary>
        Supply = 1,
        /// <summary>
        /// FImg, Product and CompanyOffer all equal Supply (1). ToString on value 1 may return any
        /// of these names, so code should compare values rather than names.
        /// </summary>
        FImg = Supply,
        Product = Supply,
        CompanyOffer = Supply,
        /// <summary>求购信息（i_Demand）</summary>
        Demand = 2,
        WImg = Demand,
        Process = Demand,
        CompanyMachining = Demand,
        /// <summary>招商信息（i_InviteBusinessmanInfo）</summary>
        InviteBusinessman = 3,
        JImg = InviteBusinessman,
        Bargain = InviteBusinessman,
        CompanyInvestment = InviteBusinessman,
        /// <summary>服务信息（i_ServiceInfo）</summary>
        ServiceInfo = 4,
        ZImg = ServiceInfo,
        Service = ServiceInfo,
        CompanyService = ServiceInfo,
        /// <summary>品牌（u_Barnd）</summary>
        Brand = 5,
        /// <summary>
        /// This alias equals Brand (5).
        /// </summary>
        产品图片公司LOGO = Brand,
        /// <summary>展会（i_ShowInfo）</summary>
        ShowInfo = 6,
        /// <summary>资讯附件（n_News）</summary>
        NewsAdjunct = 7,
        /// <summary>企业会员图片、标志、执照（u_User）</summary>
        User = 8,
        UserImage = User,
        /// <summary>
        /// This alias equals User (8).
        /// </summary>
        ndividuallogo = User,
        /// <summary>企业会员横幅（u_banner）</summary>
        UserBanner = 9,
        /// <summary>个人会员照片（u_Individual）</summary>
        PersonImage = 10,
        photo120 = PersonImage,
        ExpertLogo = PersonImage,
        /// <summary>证书图片（u_Certificate）</summary>
        PageAttachment = 11,
        产品详细图 = PageAttachment
    }
}
