using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 标签定义
    /// </summary>
    public class Label
    {
        private static readonly ILabel dal = DataAccess.CreateLabel();

        /// <summary>
        /// 名称为 name 的标签，没有时为 null
        /// </summary>
        public LabelInfo GetItem(string name)
        {
            return dal.GetItem(name);
        }

        /// <summary>
        /// 保存标签：同名的标签改为新定义，没有时添加；返回影响的行数
        /// </summary>
        public int Save(LabelInfo info)
        {
            return dal.Save(info);
        }
    }
}
