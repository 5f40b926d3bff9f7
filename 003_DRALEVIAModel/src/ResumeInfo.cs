using System;

namespace DRALEVIA.Model
{
    /// <summary>
    /// 个人会员的简历（u_Resume）
    /// </summary>
    public class ResumeInfo
    {
        public long U_ID { get; set; }
        /// <summary>学历</summary>
        public string RE_Schoolage { get; set; } = "";
        /// <summary>工作年限</summary>
        public string RE_JobYear { get; set; } = "";
        /// <summary>毕业时间</summary>
        public DateTime RE_Gyear { get; set; } = DateTime.Now;
        /// <summary>意向工作地区（地区编号）</summary>
        public string RE_Intentadd { get; set; } = "";
    }
}
