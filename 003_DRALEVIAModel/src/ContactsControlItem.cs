namespace DRALEVIA.Model
{
    /// <summary>
    /// 查看联系方式的场合（在线加盟留言）
    /// </summary>
    public enum ContactsControlItem
    {
        /// <summary>留言者查看信息发布企业的联系方式</summary>
        InfoCompanyView = 0,
        /// <summary>信息发布者查看留言企业的联系方式</summary>
        UserCompanyView = 1
    }
}
