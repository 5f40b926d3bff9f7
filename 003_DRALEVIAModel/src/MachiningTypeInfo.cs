namespace DRALEVIA.Model
{
    /// <summary>
    /// 加工类别（i_MachiningType）：MT_ParentID 为上级类别，0 为顶级
    /// </summary>
    public class MachiningTypeInfo
    {
        public long MT_ID { get; set; }
        public string MT_Name { get; set; } = "";
        public long MT_ParentID { get; set; }
        /// <summary>排序号</summary>
        public long MT_BID { get; set; }
        public string ModuleName { get; set; } = "";
    }
}
