namespace DRALEVIA.Model
{
    /// <summary>
    /// 统计信息数的类别种类：TraDeCategory 公司类别（u_UserType，数其企业会员）
    /// </summary>
    public enum SortType
    {
        TraDeCategory
    }
}
