namespace DRALEVIA.Model
{
    /// <summary>
    /// 排序方式（页面里写作 ASC、DESC、Desc、desc）
    /// </summary>
    public enum OrderType
    {
        ASC,
        DESC,
        Desc = DESC,
        desc = DESC
    }
}
