/*
 * Holds one job posting. Each column property has a second, readable-name property that reads and
 * writes the same value, so either set of names can be used. The defaults are one opening, an end
 * date one month after creation and the creation time as the add date.
 */
using System;

namespace DRALEVIA.Model
{
    /// <summary>
    /// 招聘信息（i_Engageinfo，读取时来自视图 XYV_Engageinfo）。
    /// 页面的两个版本分别用列名（EI_Job …）与易读名（JobTitle …），同一列的两个名字读写同一个值。
    /// </summary>
    public class Engageinfo
    {
        public long EI_ID { get; set; }
        /// <summary>发布的企业会员</summary>
        public long U_ID { get; set; }
        /// <summary>职位类别（b_Post）</summary>
        public int P_ID { get; set; }
        /// <summary>职位类别名称（视图列）</summary>
        public string P_Name { get; set; } = "";
        /// <summary>招聘岗位</summary>
        public string EI_Job { get; set; } = "";
        /// <summary>所属部门</summary>
        public string EI_Branch { get; set; } = "";
        /// <summary>招聘人数</summary>
        public int EI_Number { get; set; } = 1;
        public string EI_Sex { get; set; } = "";
        public string EI_Age { get; set; } = "";
        /// <summary>学历</summary>
        public string EI_Eb { get; set; } = "";
        /// <summary>工作经验</summary>
        public string EI_Experience { get; set; } = "";
        /// <summary>薪水</summary>
        public string EI_Pay { get; set; } = "";
        /// <summary>全职、兼职</summary>
        public string EI_Type { get; set; } = "";
        /// <summary>户籍</summary>
        public string EI_Nationality { get; set; } = "";
        /// <summary>招聘要求</summary>
        public string EI_Request { get; set; } = "";
        /// <summary>截止日期</summary>
        public DateTime EI_EndDate { get; set; } = DateTime.Now.AddMonths(1);
        /// <summary>
        /// Both date defaults are read from DateTime.Now when the object is constructed, so
        /// EI_EndDate is one month after this value.
        /// </summary>
        public DateTime EI_AddDate { get; set; } = DateTime.Now;
        /// <summary>工作地区（XY_Area）</summary>
        public int WorkAreaID { get; set; }

        /// <summary>
        /// These alias properties have no storage of their own; each one forwards to its column
        /// property. For example, setting JobTitle changes EI_Job.
        /// </summary>
        public long UserId { get { return U_ID; } set { U_ID = value; } }
        public int PostId { get { return P_ID; } set { P_ID = value; } }
        public string PostName { get { return P_Name; } set { P_Name = value; } }
        public string JobTitle { get { return EI_Job; } set { EI_Job = value; } }
        public string JobBranch { get { return EI_Branch; } set { EI_Branch = value; } }
        public int Number { get { return EI_Number; } set { EI_Number = value; } }
        public string Sex { get { return EI_Sex; } set { EI_Sex = value; } }
        public string Age { get { return EI_Age; } set { EI_Age = value; } }
        public string Education { get { return EI_Eb; } set { EI_Eb = value; } }
        public string Experience { get { return EI_Experience; } set { EI_Experience = value; } }
        public string Pay { get { return EI_Pay; } set { EI_Pay = value; } }
        public string JobType { get { return EI_Type; } set { EI_Type = value; } }
        public string Nationality { get { return EI_Nationality; } set { EI_Nationality = value; } }
        public string Request { get { return EI_Request; } set { EI_Request = value; } }
        public DateTime EndDate { get { return EI_EndDate; } set { EI_EndDate = value; } }
        /// <summary>
        /// Area_ID forwards to WorkAreaID, not to a column-named property.
        /// </summary>
        public int Area_ID { get { return WorkAreaID; } set { WorkAreaID = value; } }
    }
}
