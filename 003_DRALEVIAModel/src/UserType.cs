namespace DRALEVIA.Model
{
    /// <summary>
    /// 会员类别（u_User.U_Type：1 企业，0 个人）。同值的名字是同一类别。
    /// </summary>
    public enum UserType
    {
        /// <summary>个人会员</summary>
        Indivilial = 0,
        Person = Indivilial,
        /// <summary>企业会员</summary>
        Enterprise = 1,
        User = Enterprise
    }
}
