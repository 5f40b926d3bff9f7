namespace DRALEVIA.Model
{
    /// <summary>
    /// 服务信息（i_ServiceInfo）
    /// </summary>
    public class ServiecInfo : BaseInfo
    {
    }
}
