/*
 * Five outcomes numbered 0 to 4, with three aliases; because Success is 0, a default value of this
 * enum means success.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 会员注册结果。同值的名字是同一结果。
    /// </summary>
    public enum ResisterUserReturnValue
    {
        Success = 0,
        /// <summary>用户名已被占用</summary>
        UsernameExist = 1,
        UserNameRepeat = UsernameExist,
        /// <summary>邮箱已被占用</summary>
        EmailExist = 2,
        EmailRepeat = EmailExist,
        /// <summary>用户名含有禁用词</summary>
        UsernameBlacklist = 3,
        Ban = UsernameBlacklist,
        /// <summary>写入数据时出错</summary>
        Exception = 4
    }
}
