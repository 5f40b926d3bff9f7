/*
 * Holds one company news item of an enterprise member. N_title and N_content read and write the
 * same values as Title and Content, so setting either name changes both. N_AddTime may be null.
 */
using System;

namespace DRALEVIA.Model
{
    /// <summary>
    /// 企业会员的公司动态（u_News，列名以 N_ 开头）。N_ 开头的属性是同一数据的列名写法。
    /// </summary>
    public class UserNewsInfo
    {
        public int NewsId { get; set; }
        public long U_ID { get; set; }
        public string Title { get; set; } = "";
        public string Content { get; set; } = "";
        public DateTime? N_AddTime { get; set; }

        public string N_title { get { return Title; } set { Title = value; } }
        public string N_content { get { return Content; } set { Content = value; } }
    }
}
