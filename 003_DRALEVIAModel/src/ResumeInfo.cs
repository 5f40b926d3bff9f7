/*
 * One résumé row as plain properties. Most fields are free text, so years, pay and the area ids in
 * RE_Intentadd are stored unparsed. RE_Gyear is stamped with the current local time at creation,
 * so an unset graduation date shows as the creation moment rather than as empty.
 */
using System;

namespace DRALEVIA.Model
{
    /// <summary>
    /// 个人会员的简历（u_Resume）
    /// </summary>
    public class ResumeInfo
    {
        /// <summary>
        /// Owning member's id; 0 until assigned.
        /// </summary>
        public long U_ID { get; set; }
        /// <summary>学历</summary>
        public string RE_Schoolage { get; set; } = "";
        /// <summary>工作年限</summary>
        public string RE_JobYear { get; set; } = "";
        /// <summary>毕业时间</summary>
        public DateTime RE_Gyear { get; set; } = DateTime.Now;
        /// <summary>意向工作地区（地区编号）</summary>
        public string RE_Intentadd { get; set; } = "";
        /// <summary>毕业学校</summary>
        public string RE_School { get; set; } = "";
        /// <summary>专业</summary>
        public string RE_Speciality { get; set; } = "";
        /// <summary>工作经历</summary>
        public string RE_Experience { get; set; } = "";
        /// <summary>意向职位</summary>
        public string RE_Intentjob { get; set; } = "";
        /// <summary>期望月薪（元）</summary>
        public string RE_Intentpay { get; set; } = "";
        /// <summary>自我介绍</summary>
        public string RE_Resume { get; set; } = "";
    }
}
