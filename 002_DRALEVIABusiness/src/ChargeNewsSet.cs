namespace DRALEVIA.Business
{
    /// <summary>
    /// 收费资讯设置。页面只建立实例；查看权限与金额按篇设在 n_ChargeNews，由 ChargeNews.GetIsCharged 判断。
    /// </summary>
    public class ChargeNewsSet
    {
    }
}
