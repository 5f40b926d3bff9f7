/*
 * One category row; IT_ParentID links rows into a tree, and a new instance has parent 0, so it
 * reads as top level.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 招商类别（i_InviteBusinessType）：IT_ParentID 为上级类别，0 为顶级
    /// </summary>
    public class InviteBusinessTypeInfo
    {
        public long IT_ID { get; set; }
        public string IT_Name { get; set; } = "";
        public long IT_ParentID { get; set; }
        /// <summary>排序号</summary>
        public long IT_BID { get; set; }
        public string ModuleName { get; set; } = "";
    }
}
