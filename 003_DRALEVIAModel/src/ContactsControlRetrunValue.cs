/*
 * Answers whether contact details may be shown: 0 denies and 1 allows.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 能否查看联系方式
    /// </summary>
    public enum ContactsControlRetrunValue
    {
        AccessDeny = 0,
        Allow = 1
    }
}
