/*
 * Holds one brand category row with comma-separated id and name paths from the top level.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 品牌类别（XY_BrandType）：FullID、FullName 为从顶级到本级的编号与名称，逗号分隔
    /// </summary>
    public class BrandTypeInfo
    {
        public int ID { get; set; }
        public string Name { get; set; } = "";
        public int ParentID { get; set; }
        public string FullID { get; set; } = "";
        public string FullName { get; set; } = "";
    }
}
