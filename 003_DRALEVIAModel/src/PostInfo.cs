/*
 * One category row; a new instance has P_ParentID 0, so it is top level.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 职位类别（b_Post），P_ParentID 为上级类别，顶级为 0
    /// </summary>
    public class PostInfo
    {
        public int P_ID { get; set; }
        public string P_Name { get; set; } = "";
        public int P_ParentID { get; set; }
    }
}
