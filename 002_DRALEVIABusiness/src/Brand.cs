/*
 * Validates and saves brand rows in u_Barnd, sharing the title and category check and the new-row
 * audit state with the other lead types through Leads. Insert validates first, then inserts, and
 * sets the audit state only when a row was saved.
 */
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 品牌（u_Barnd）
    /// </summary>
    public class Brand
    {
        private static readonly IBrand dal = DataAccess.CreateBrand();
        internal const string TabName = "u_Barnd";

        /// <summary>
        /// 添加品牌，id 返回新编号：名称为空或没有类别时返回 -2，同一会员已有同名品牌时返回 -1；
        /// 新品牌的审核状态按网站设置（见 Leads.SetNewState）
        /// </summary>
        public int Insert(BrandInfo info, out long id)
        {
            // id is assigned before validation because an out parameter must be set on the early
            // return path too.
            id = 0;
            if (!Leads.IsValid(info.Title, info.SortID))
                return Leads.Invalid;
            int result = dal.Insert(info, out id);
            // A result of 0, or -1 for a duplicate name, means no new row, so no audit state is
            // set.
            if (result > 0)
                Leads.SetNewState(id, TabName);
            return result;
        }

        /// <summary>
        /// 修改品牌（按 InfoID）：名称为空或没有类别时返回 -2
        /// </summary>
        public int Update(BrandInfo info)
        {
            if (!Leads.IsValid(info.Title, info.SortID))
                return Leads.Invalid;
            return dal.Update(info);
        }

        /// <summary>
        /// 取品牌，没有时为 null
        /// </summary>
        public BrandInfo GetItem(long id)
        {
            return dal.GetItem(id);
        }

        public int Delete(string ids)
        {
            return dal.Delete(ids);
        }
    }
}
