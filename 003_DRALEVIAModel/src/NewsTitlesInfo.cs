/*
 * One channel row as plain properties; every string defaults to empty, which the member notes
 * treat as the default template and no bound domain.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 资讯频道（n_NewsTitleInfo）。不带 NT_ 的属性是同一数据的另一种写法。
    /// </summary>
    public class NewsTitlesInfo
    {
        public string NT_Name { get; set; } = "";
        /// <summary>上级频道编号，顶级为 0</summary>
        public int NT_PID { get; set; }
        /// <summary>频道模板目录（templates/.../news/目录/channel.htm），为空时用默认模板</summary>
        public string NT_TempletFolderAddress { get; set; } = "";
        /// <summary>频道绑定的二级域名，为空时不绑定</summary>
        public string DomainName { get; set; } = "";
        /// <summary>频道生成的静态页</summary>
        public string HTMLPage { get; set; } = "";

        /// <summary>
        /// Alias of NT_TempletFolderAddress; both names read and write one value.
        /// </summary>
        public string TempletFolderAddress { get { return NT_TempletFolderAddress; } set { NT_TempletFolderAddress = value; } }
    }
}
