using System.Data;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 简历与投递的简历（u_JobResume 的一行为一次投递，ER_ID 为编号）
    /// </summary>
    public class Resume
    {
        private static readonly IResume dal = DataAccess.CreateResume();

        /// <summary>
        /// 个人会员的简历，没有时为 null
        /// </summary>
        public ResumeInfo GetItem(long userId)
        {
            return dal.GetItem(userId);
        }

        /// <summary>
        /// 一次投递（含投递者 U_ID）
        /// </summary>
        public DataTable GetDataTable(long id)
        {
            return dal.GetDataTable(id);
        }

        /// <summary>
        /// 记下投递的查看状态
        /// </summary>
        public void UpdateLookTyep(long id, int lookType)
        {
            dal.UpdateLookTyep(id, lookType);
        }

        /// <summary>
        /// 改投递的处理状态（RE_Estate），返回影响的行数
        /// </summary>
        public int UpdateType(long id, int state)
        {
            return dal.UpdateType(id, state);
        }
    }
}
