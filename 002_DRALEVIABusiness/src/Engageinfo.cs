/*
 * Saves and reads job postings of company members. Unlike the Leads-based classes, it does no
 * title or category check; new postings get the site's audit state under the table name
 * i_Engageinfo.
 */
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 企业会员的招聘信息
    /// </summary>
    public class Engageinfo
    {
        private static readonly IEngageinfo dal = DataAccess.CreateEngageinfo();

        /// <summary>
        /// 发布招聘信息，id 为新信息的编号，返回保存的行数；审核状态按网站设置（见 Leads.SetNewState）
        /// </summary>
        public int Insert(Model.Engageinfo info, out long id)
        {
            int result = dal.Insert(info, out id);
            // Only a saved row, with a result above 0, gets an audit state.
            if (result > 0)
                Leads.SetNewState(id, "i_Engageinfo");
            return result;
        }

        /// <summary>
        /// 修改发布者（U_ID）自己的招聘信息，返回影响的行数
        /// </summary>
        public int Update(Model.Engageinfo info)
        {
            return dal.Update(info);
        }

        /// <summary>
        /// 删除若干招聘信息（逗号分隔的编号），返回删除的条数
        /// </summary>
        public int Delete(string ids)
        {
            return dal.Delete(ids);
        }

        /// <summary>
        /// 招聘信息（含职位类别名称），没有时为 null
        /// </summary>
        public Model.Engageinfo GetItem(long id)
        {
            // Reads the view XYV_Engageinfo, which adds the job category name; the two-argument
            // overload lets callers name another table or view.
            return GetItem(id, "XYV_Engageinfo");
        }

        /// <summary>
        /// 从表或视图 table 读取招聘信息，没有时为 null
        /// </summary>
        public Model.Engageinfo GetItem(long id, string table)
        {
            return dal.GetItem(id, table);
        }
    }
}
