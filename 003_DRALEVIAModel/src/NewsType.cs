/*
 * Two article types, 0 and 1; 文章 equals News in every comparison and cast.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 资讯类型（n_News.NS_Type）。页面的不同版本用了不同的名字，同值的名字是同一类型。
    /// </summary>
    public enum NewsType
    {
        /// <summary>资讯文章（投稿）</summary>
        News = 0,
        文章 = News,
        /// <summary>会员在会员中心修改后的企业资讯</summary>
        DomainNewsInfoType = 1
    }
}
