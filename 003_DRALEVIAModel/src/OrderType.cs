namespace DRALEVIA.Model
{
    /// <summary>
    /// 排序方向
    /// </summary>
    public enum OrderType
    {
        ASC = 0,
        Desc = 1,
        DESC = Desc
    }
}
