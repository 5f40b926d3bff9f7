/*
 * Holds one news article as properties mapped to table columns, plus two strings that only pages
 * fill. TypeIds is comma-separated text rather than a collection, so callers split and join it
 * themselves. A new article starts in the Wait audit state with NewsType 0, comments disallowed
 * and every flag false.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 资讯（n_News，列名以 NS_ 开头；TypeIds 为所属频道编号，逗号分隔，存于 NT_ID 列）
    /// </summary>
    public class NewsInfo
    {
        public long NewsId { get; set; }
        public string Title { get; set; } = "";
        public string SubTitle { get; set; } = "";
        /// <summary>内容；多页文章以编辑器的分页符分隔</summary>
        public string Content { get; set; } = "";
        public string TypeIds { get; set; } = "";
        public string Keyword { get; set; } = "";
        public string Author { get; set; } = "";
        public string Origin { get; set; } = "";
        public string AreaIds { get; set; } = "";
        public string TradeIds { get; set; } = "";
        /// <summary>导读</summary>
        public string Leadin { get; set; } = "";
        public bool IsAllowComment { get; set; }
        public NewsType Type { get; set; }
        /// <summary>添加时间（yyyy-MM-dd HH:mm:ss）</summary>
        public string AddTime { get; set; } = "";
        public int ClickNumber { get; set; }
        /// <summary>投稿会员编号，游客投稿为 -1</summary>
        public long Contributor { get; set; }
        public string HeadlineNewsUrl { get; set; } = "";
        public string PicUrl { get; set; } = "";
        /// <summary>审核状态（NS_IsAuditing，1 为已审核，频道只列出已审核的资讯）</summary>
        public AuditingState State { get; set; } = AuditingState.Wait;
        public bool IsTop { get; set; }
        public bool IsHot { get; set; }
        public bool IsCommend { get; set; }
        public bool IsSlide { get; set; }
        public string HTMLPage { get; set; } = "";
        public string TopicType { get; set; } = "";

        /// <summary>收费状态的提示（页面填写，不存库）</summary>
        public string ChargeState { get; set; } = "";
        /// <summary>附件链接（页面填写，不存库）</summary>
        public string Adjunct { get; set; } = "";
    }
}
