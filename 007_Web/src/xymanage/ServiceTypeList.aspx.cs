/*
 * Binds the shared category list page to the i_ServiceType table and the ST column prefix. Name
 * lookup, the child check and deletion are passed to the ServiceType business class.
 */
using DRALEVIA.Business;
using DRALEVIA.Model;

/// <summary>
/// 服务类别列表（xymanage/Surrogate/ServiceTypeList.aspx）：列出与删除服务类别，编辑页 ServiceTypeInfo.aspx 添加、修改后回到本页
/// </summary>
public class xymanage_Surrogate_ServiceTypeList : xymanage_TypeListPage
{
    protected override string Table { get { return "i_ServiceType"; } }

    protected override string Prefix { get { return "ST"; } }

    protected override string GetName(long id, out bool isTop)
    {
        ServiceTypeInfo info = new ServiceType().GetItem(id);
        // A missing category counts as not top level. A category whose ST_BID is 0 is top level,
        // and the base page then stores its id in Session.
        isTop = info != null && info.ST_BID == 0;
        return info == null ? null : info.ST_Name;
    }

    protected override int IsHaveSonType(string ids)
    {
        return new ServiceType().IsHaveSonType(ids);
    }

    protected override int Delete(string ids)
    {
        return new ServiceType().Delete(ids);
    }
}
