/*
 * Holds one area row with its path from the top level; FullNameAll joins the path names by
 * removing the commas.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 地区（XY_Area）。FullID、FullName 是从顶级到本级的编号与名称，逗号分隔。
    /// </summary>
    public class AreaInfo
    {
        public int ID { get; set; }
        public string Name { get; set; } = "";
        public int ParentID { get; set; }
        public string FullID { get; set; } = "";
        /// <summary>
        /// FullNameAll calls Replace on this value, so setting it to null makes FullNameAll throw.
        /// </summary>
        public string FullName { get; set; } = "";
        /// <summary>连写的全称，如“广东深圳南山区”</summary>
        public string FullNameAll { get { return FullName.Replace(",", ""); } }
    }
}
