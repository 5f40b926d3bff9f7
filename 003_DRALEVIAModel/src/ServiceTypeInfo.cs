/*
 * One category row; ST_ParentID links rows into a tree, and a new instance has parent 0, so it is
 * top level.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 服务类别（i_ServiceType）：ST_ParentID 为上级类别，0 为顶级
    /// </summary>
    public class ServiceTypeInfo
    {
        public long ST_ID { get; set; }
        public string ST_Name { get; set; } = "";
        public long ST_ParentID { get; set; }
        /// <summary>排序号</summary>
        public long ST_BID { get; set; }
        public string ModuleName { get; set; } = "";
    }
}
