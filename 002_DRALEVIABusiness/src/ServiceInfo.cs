/*
 * Validates, saves and audits service listings. Insert and update first check the title and
 * category through Leads, then store the form's custom category fields under module service. Only
 * a successful insert triggers the initial audit state for table i_ServiceInfo. Lookups and
 * deletes go straight to the shared data-access object.
 */
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 服务信息（i_ServiceInfo，模块 service）
    /// </summary>
    public class ServiceInfo
    {
        private static readonly IServiceInfo dal = DataAccess.CreateServiceInfo();
        internal const string TabName = "i_ServiceInfo";

        /// <summary>
        /// 发布信息，id 返回新编号：标题为空或没有分类时返回 -2，同一会员已有同名信息时返回 -1，否则返回保存的行数。
        /// 表单中分类的自定义属性一并保存；新信息的审核状态按网站设置（见 Leads.SetNewState）
        /// </summary>
        public int Insert(ServiecInfo info, out long id)
        {
            // Set first so the validation-failure path still returns a defined id of 0.
            id = 0;
            if (!Leads.IsValid(info.Title, info.SortID))
                return Leads.Invalid;
            Leads.SaveFields(info, "service");
            int result = dal.Insert(info, out id);
            // Skips the audit step when the insert reports zero or a negative result.
            if (result > 0)
                Leads.SetNewState(id, TabName);
            return result;
        }

        /// <summary>
        /// 修改信息（按 InfoID）及其自定义属性：标题为空或没有分类时返回 -2，否则返回修改的行数
        /// </summary>
        public int Update(ServiecInfo info)
        {
            if (!Leads.IsValid(info.Title, info.SortID))
                return Leads.Invalid;
            Leads.SaveFields(info, "service");
            return dal.Update(info);
        }

        /// <summary>
        /// 取信息（含分类名与审核状态 State），没有时为 null
        /// </summary>
        public ServiecInfo GetItem(long id)
        {
            return dal.GetItem(id);
        }

        /// <summary>
        /// 删除若干条信息（逗号分隔的编号），返回删除的条数
        /// </summary>
        public int Deletes(string ids)
        {
            return dal.Deletes(ids);
        }
    }
}
