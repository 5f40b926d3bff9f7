namespace DRALEVIA.Model
{
    /// <summary>
    /// 会员等级的有效状态
    /// </summary>
    public enum UserGradeState
    {
        /// <summary>不限期</summary>
        Unlimited = 0,
        /// <summary>有效期内</summary>
        Valid = 1,
        /// <summary>已过期</summary>
        Expired = 2
    }
}
