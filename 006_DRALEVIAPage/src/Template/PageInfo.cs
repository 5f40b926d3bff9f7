/*
 * Data holders that page classes fill and templates read. PageInfo carries one request's paging,
 * header, message box, search and page-fragment state, PageSEOInfo carries the head metadata, and
 * ShopUserInfo carries the shop owner that ShopBasePage.OnLoad fills. None of them has behaviour.
 * String fields start as "" so templates can write them out without null checks, and numeric
 * fields start at 0 unless given another default.
 */
namespace DRALEVIA.Template
{
    /// <summary>
    /// 一次页面请求的状态：页面类写入，模板（.aspx）读出；字符串默认为""
    /// </summary>
    public class PageInfo
    {
        #region 分页
        /// <summary>当前页（从1开始，取自 pageindex 参数）</summary>
        public int PageIndex = 1;
        /// <summary>
        /// Records per page when a page sets no other size.
        /// </summary>
        public int PageSize = 20;
        /// <summary>
        /// TotalRecord and PageCount stay 0 until a page sets them.
        /// </summary>
        public int TotalRecord;
        public int PageCount;
        /// <summary>分页地址，伪静态时以 {p} 代表页码</summary>
        public string PageURL = "";
        /// <summary>分页条的HTML</summary>
        public string NumPage = "";
        #endregion

        #region 页头与消息框
        /// <summary>加在 head 中的HTML（meta 跳转、脚本）</summary>
        public string Meta = "";
        /// <summary>body 的 onload 脚本</summary>
        public string OnLoadEvents = "";
        /// <summary>会员中心页面标题</summary>
        public string PageTitle = "";
        /// <summary>1：显示消息框而不显示页面内容</summary>
        public int PageError;
        /// <summary>
        /// Text of the message box shown when PageError is 1.
        /// </summary>
        public string MsgboxText = "";
        /// <summary>消息框的链接（跳转）地址</summary>
        public string MsgboxURL = "";
        #endregion

        /// <summary>是否为POST提交</summary>
        public bool IsPost;
        /// <summary>当前模块英文名</summary>
        public string ModuleFlag = "";
        /// <summary>
        /// Search condition and key strings; they are "" when no search was made.
        /// </summary>
        public string StrSearchWhere = "";
        public string StrPageSeachWhere = "";
        public string SearchKey = "";
        /// <summary>上传附件所属的表名</summary>
        public string TabName = "";
        /// <summary>会员二级域名的主机后缀，如 .example.com</summary>
        public string DomainHost = "";
        public bool IsOnlinePayment;
        /// <summary>会员中心菜单的当前项</summary>
        public string BarFlag = "";

        #region 页面片段的HTML
        /// <summary>当前位置（导航）</summary>
        public string Navigation = "";
        public string AboutInfo = "";
        public string UserCenterModule = "";
        public string StatInfo = "";
        #endregion

        #region 旧页面（BasePage）使用
        public string Message = "";
        public string BackURL = "";
        public string UserName = "";
        public bool IsCopyright;
        #endregion
    }

    /// <summary>
    /// 页面的 title、description、keywords 与 robots
    /// </summary>
    public class PageSEOInfo
    {
        public string Title = "";
        public string Keywords = "";
        public string Description = "";
        /// <summary>是否允许搜索引擎收录</summary>
        public bool Robots = true;
        public string Tags = "";
    }

    /// <summary>
    /// 商铺页面所属的企业会员（shopuserinfo）
    /// </summary>
    public class ShopUserInfo
    {
        /// <summary>
        /// Owner's member id taken from the registration record; ShopBasePage builds its where
        /// clauses from it.
        /// </summary>
        public long userid;
        /// <summary>
        /// Login name, sent back as u_name in the shop's module links.
        /// </summary>
        public string loginname = "";
        public string unitname = "";
        public string synopsis = "";
        public int gradeid;
        /// <summary>资料完善度（百分数）</summary>
        public int infoperfectpercent;
        /// <summary>选用的商铺模板（/templates/{TemplatePath}/shop/ 下的目录名），未选时为""</summary>
        public string tempname = "";
        /// <summary>商铺公告</summary>
        public string announce = "";
        /// <summary>商铺 Banner 图片的地址，没有时为""</summary>
        public string banner = "";
    }
}
