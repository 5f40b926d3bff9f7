namespace DRALEVIA.Model
{
    /// <summary>
    /// 伪静态地址规则（站点根目录 HtmlSetURL.config 中的一条）：路径以 Path 开头、其余部分匹配
    /// 正则 Pattern 的请求，由 Page 加参数 QueryString 回答；Page 与 QueryString 中的 $1、$2… 为 Pattern 的分组
    /// </summary>
    public class HtmlSetURLInfo
    {
        public HtmlSetURLInfo() { }

        public HtmlSetURLInfo(string name, string path, string pattern, string page, string queryString)
        {
            Name = name;
            Path = path;
            Pattern = pattern;
            Page = page;
            QueryString = queryString;
        }

        public string Name { get; set; } = "";
        public string Path { get; set; } = "";
        public string Pattern { get; set; } = "";
        public string Page { get; set; } = "";
        public string QueryString { get; set; } = "";
    }
}
