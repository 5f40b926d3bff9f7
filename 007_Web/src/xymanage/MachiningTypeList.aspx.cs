/*
 * Binds the shared category list page to the i_MachiningType table and the MT column prefix. Name
 * lookup, the child check and deletion are passed to the MachiningType business class.
 */
using DRALEVIA.Business;
using DRALEVIA.Model;

/// <summary>
/// 加工类别列表（xymanage/Demand/MachiningTypeList.aspx）：列出与删除加工类别，编辑页 MachiningTypeInfo.aspx 添加、修改后回到本页
/// </summary>
public class xymanage_Demand_MachiningTypeList : xymanage_TypeListPage
{
    protected override string Table { get { return "i_MachiningType"; } }

    protected override string Prefix { get { return "MT"; } }

    protected override string GetName(long id, out bool isTop)
    {
        MachiningTypeInfo info = new MachiningType().GetItem(id);
        // A missing category counts as not top level. A category whose MT_BID is 0 is top level,
        // and the base page then stores its id in Session.
        isTop = info != null && info.MT_BID == 0;
        return info == null ? null : info.MT_Name;
    }

    protected override int IsHaveSonType(string ids)
    {
        return new MachiningType().IsHaveSonType(ids);
    }

    protected override int Delete(string ids)
    {
        return new MachiningType().Delete(ids);
    }
}
