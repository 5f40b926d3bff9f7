/*
 * Rules shared by the lead modules. IsValid gates publishing and editing, SetNewState sets a new
 * item's audit state from the site setting, and SaveFields stores the sort's custom fields.
 */
using DRALEVIA.Configuration;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 供应、加工、招商、服务、展会、品牌信息共用的规则
    /// </summary>
    internal static class Leads
    {
        /// <summary>
        /// 标题为空或没有选分类的信息不保存；发布与修改此时返回该值
        /// </summary>
        internal const int Invalid = -2;

        /// <summary>
        /// Rejects a title that is null, empty or only whitespace, and any sortId of zero or below;
        /// for example, title "  " with sortId 5 fails.
        /// </summary>
        internal static bool IsValid(string title, long sortId)
        {
            return !string.IsNullOrEmpty(title) && title.Trim() != "" && sortId > 0;
        }

        /// <summary>
        /// 新发布信息的审核状态：网站审核新信息（InsertInfoAuditingType）时等待审核，否则直接通过
        /// </summary>
        internal static void SetNewState(long id, string tabName)
        {
            new Auditing().UpdatesAuditing(id, tabName, WebInfo.Instance.InsertInfoAuditingType ? AuditingState.Wait : AuditingState.Pass);
        }

        /// <summary>
        /// 保存本次请求表单中分类的自定义属性：已有属性行时修改，否则新建并记入 info.FieldID；分类没有属性时不做什么
        /// </summary>
        internal static void SaveFields(BaseInfo info, string moduleName)
        {
            Field field = new Field();
            // A FieldID above zero means this item already has a field row, which is updated in
            // place.
            if (info.FieldID > 0)
                field.UpdateFiled(info.SortID, moduleName, info.FieldID);
            else
                info.FieldID = (int)field.InsertFieldValue(info.SortID, moduleName);
        }
    }
}
