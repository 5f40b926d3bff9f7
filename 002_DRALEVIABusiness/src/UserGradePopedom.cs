/*
 * Answers what a member grade may do: post-count limits per module, pictures per listing and
 * contact viewing. Most methods are static and read the grade's permission row from the shared
 * data-access object, treating a missing row as no permission or 0. IsViewContact first loads the
 * viewer's account through UserReg to find the grade.
 */
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 会员等级的权限：发布条数、上传图片数、查看联系方式
    /// </summary>
    public class UserGradePopedom
    {
        private static readonly IUserGradePopedom dal = DataAccess.CreateUserGradePopedom();

        /// <summary>
        /// 取等级的权限，没有时为 null
        /// </summary>
        public UserGradePopedomInfo GetItem(int gradeId)
        {
            return dal.GetItem(gradeId);
        }

        /// <summary>
        /// 等级在 LimitDate 天内可在模块中发布的信息条数
        /// </summary>
        public static int GetAllowPostInfoNumberForModule(int gradeId, string moduleName)
        {
            return dal.GetModuleInfoNum(gradeId, moduleName);
        }

        /// <summary>
        /// 会员还能否在模块中发布信息：等级不限天数（LimitDate 为 0）时能，否则 LimitDate 天内已发布的条数须少于允许的条数
        /// </summary>
        public static bool IsAllowPostInfo(string moduleName, long userId, int gradeId)
        {
            UserGradePopedomInfo info = dal.GetItem(gradeId);
            if (info == null)
                return false;
            if (info.LimitDate == 0)
                return true;
            // The comparison is strictly less-than: with LimitDate 30 and InfoNum 10, a member who
            // posted 9 times in 30 days may post, while one who posted 10 times may not.
            return dal.GetPostInfoCount(moduleName, userId, info.LimitDate) < info.InfoNum;
        }

        /// <summary>
        /// 等级每条信息可上传的图片数，等级不存在时为 0
        /// </summary>
        public static int UploadPicNum(int gradeId)
        {
            UserGradePopedomInfo info = dal.GetItem(gradeId);
            return info == null ? 0 : info.UploadPicNum;
        }

        /// <summary>
        /// 等级可查看联系方式的公司数（0 不限），等级不存在时为 0
        /// </summary>
        public static int SeeContactsNum(int gradeId)
        {
            UserGradePopedomInfo info = dal.GetItem(gradeId);
            return info == null ? 0 : info.SeeContactsNum;
        }

        /// <summary>
        /// 会员 userId 能否查看会员 companyUserId 的联系方式：本人能；
        /// 否则留言者查看发布企业须有招商联系方式权限，发布者查看留言企业须有公司联系方式权限
        /// </summary>
        public static ContactsControlRetrunValue IsViewContact(long? companyUserId, long userId, ContactsControlItem item)
        {
            // A null companyUserId never equals userId, so that case falls through to the grade
            // check.
            if (companyUserId == userId)
                return ContactsControlRetrunValue.Allow;
            UserRegInfo user = new UserReg().GetItem(userId);
            UserGradePopedomInfo info = user == null ? null : dal.GetItem(user.GradeId);
            // A missing account and a grade without a permission row both deny access.
            if (info == null)
                return ContactsControlRetrunValue.AccessDeny;
            // Any item other than InfoCompanyView uses the company-contact flag.
            bool allow = item == ContactsControlItem.InfoCompanyView ? info.UGP_IsBuinessLinkMathod : info.UGP_IsCompanyLinkMathod;
            return allow ? ContactsControlRetrunValue.Allow : ContactsControlRetrunValue.AccessDeny;
        }
    }
}
