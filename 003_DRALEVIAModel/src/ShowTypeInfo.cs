/*
 * One category row; SHT_ParentID links rows into a tree, and a new instance has parent 0, so it is
 * top level.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 展会类别（i_ShowType）：SHT_ParentID 为上级类别，0 为顶级
    /// </summary>
    public class ShowTypeInfo
    {
        public long SHT_ID { get; set; }
        public string SHT_Name { get; set; } = "";
        public long SHT_ParentID { get; set; }
        /// <summary>排序号</summary>
        public long SHT_BID { get; set; }
        public string ModuleName { get; set; } = "";
    }
}
