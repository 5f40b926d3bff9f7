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

        /// <summary>
        /// 保存个人会员（info.U_ID）的简历，还没有简历时新建；返回影响的行数
        /// </summary>
        public int Update(ResumeInfo info)
        {
            return dal.Update(info);
        }

        /// <summary>
        /// 删除若干投递（逗号分隔的 ER_ID），返回删除的条数
        /// </summary>
        public int Deletes(string ids)
        {
            return dal.Deletes(ids);
        }

        /// <summary>
        /// 个人会员 userId 应聘招聘信息 engageId，返回影响的行数
        /// </summary>
        public int Insert(long userId, long engageId)
        {
            return dal.Insert(userId, engageId);
        }

        /// <summary>
        /// 投递的第pageIndex页（从1开始）：where、order 含关键字，key 保证分页顺序唯一
        /// </summary>
        public DataTable GetDataTable(int pageSize, int pageIndex, string where, string order, string table, string columns, string key)
        {
            return DRALEVIA.Core.Function.GetPages(pageSize, pageIndex, where, order, table, columns, key);
        }
    }
}
