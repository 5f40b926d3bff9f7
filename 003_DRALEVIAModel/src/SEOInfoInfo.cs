/*
 * Holds per-module page settings for two kinds of page, a list page and a detail page. Each kind
 * has title, description and keyword text, and each text value is paired with its own boolean
 * flag, e.g. SO_ListTitle with SO_ListTitleIsMaching. A module display name is also kept. Values
 * enter either through the full constructor or through the property setters, and no property
 * checks or transforms what it stores.
 */
namespace DRALEVIA.Model
{
  public  class SEOInfoInfo
    {
        #region 变量声明
        /// <summary>
        /// Text fields are null and flags false until set. _m_cname is the only field the full
        /// constructor does not take, so it stays null unless M_CName is assigned afterwards.
        /// </summary>
        private int _so_id; //ID
        private string _ModuleName; //ModuleName
        private string _so_listtitle; //列表Title
        private bool _so_listtitleismaching;// 列表Title是否自动匹配
        private string _so_listdsp; //列表描述
        private bool _so_listdspismaching;// 列表描述是否自动匹配
        private string _so_listkw;//列表关键词
        private bool _so_listkwismaching; //列表关键词是否自动匹配
        private string _so_infotitle;//详细页title
        private bool _so_infotitleismaching;//详细页Title是否自动匹配
        private string _so_infodsp;//详细页描述
        private bool _so_infodspismaching;// 详细页描述是否自动匹配
        private string _so_infokw;// 详细页关键词
        private bool _so_infokwismaching;//详细页关键词是否自动匹配
        private string _m_cname;//模块中文名
        #endregion
        #region 构造函数
        /// <summary>
        /// Leaves every field at its default: strings null, flags false and _so_id 0.
        /// </summary>
        public SEOInfoInfo() { }
        /// <summary>
        /// After id and moduleName, the arguments come in string/flag pairs, list page first and
        /// then detail page. Each string is followed by the bool for the same item, e.g. (1,
        /// "news", "t", true, ...) sets SO_ListTitle to "t" and SO_ListTitleIsMaching to true.
        /// Swapping two string arguments, or two bool arguments, still compiles, so the order
        /// listed here is what decides which property gets each value.
        /// </summary>
        public SEOInfoInfo(int id, string moduleName, string listtitle, bool listtitleismaching, string listdsp, bool listdspismaching, string listkw, bool listkwismaching, string infotitle, bool infotitleismaching, string infodsp, bool infodspmaching, string infokw, bool infokwismaching)
        {
            this._so_id = id;
            this._ModuleName = moduleName;
            this._so_listtitle = listtitle;//列表Title
            this._so_listtitleismaching = listtitleismaching;// 列表Title是否自动匹配
            this._so_listdsp = listdsp; //列表描述
            this._so_listdspismaching = listdspismaching;//列表描述是否自动匹配
            this._so_listkw = listkw;//列表关键词
            this._so_listkwismaching = listkwismaching; //列表关键词是否自动匹配
            this._so_infotitle = infotitle; //详细页title
            this._so_infotitleismaching = infotitleismaching; //详细页Title是否自动匹配
            this._so_infodsp = infodsp;//详细页描述
            // The parameter is spelled infodspmaching, unlike its neighbours, but it still feeds
            // the detail page description flag.
            this._so_infodspismaching = infodspmaching; // 详细页描述是否自动匹配
            this._so_infokw = infokw; // 详细页关键词
            this._so_infokwismaching = infokwismaching;// 详细页关键词是否自动匹配 
        }
        #endregion
        #region 公有函数
        #region Property
        /// <summary>
        /// ID
        /// </summary>
        public int SO_ID
        {
            // No uniqueness or range check is made; any int, including 0 or a negative value, is
            // stored.
            get { return _so_id; }
            set { _so_id = value; }
        }
        /// <summary>
        /// ModuleName
        /// </summary>
        public string ModuleName
        {
            get { return _ModuleName; }
            set { _ModuleName = value; }
        }
        /// <summary>
        /// 列表Title
        /// </summary>
        public string SO_ListTitle
        {
            get { return _so_listtitle; }
            set { _so_listtitle = value; }
        }
        /// <summary>
        /// 列表Title是否自动匹配
        /// </summary>
        public bool SO_ListTitleIsMaching
        {
            get { return _so_listtitleismaching; }
            set { _so_listtitleismaching = value; }
        }
        /// <summary>
        /// 列表描述
        /// </summary>
        public string SO_ListDSP
        {
            get { return _so_listdsp; }
            set { _so_listdsp = value; }
        }
        /// <summary>
        /// 列表描述是否自动匹配
        /// </summary>
        public bool SO_ListDSPIsMaching
        {
            get { return _so_listdspismaching; }
            set { _so_listdspismaching = value; }
        }
        /// <summary>
        /// 列表关键词
        /// </summary>
        public string SO_ListKW
        {
            get { return _so_listkw; }
            set { _so_listkw = value; }
        }
        /// <summary>
        /// 列表关键词是否自动匹配
        /// </summary>
        public bool SO_ListKWIsMaching
        {
            get { return _so_listkwismaching; }
            set { _so_listkwismaching = value; }
        }
        /// <summary>
        /// 详细页标题
        /// </summary>
        public string SO_InfoTitle
        {
            get { return _so_infotitle; }
            set { _so_infotitle = value; }
        }
        /// <summary>
        /// 详细页Title是否自动匹配
        /// </summary>
        public bool SO_InfoTitleIsMaching
        {
            get { return _so_infotitleismaching; }
            set { _so_infotitleismaching = value; }
        }
        /// <summary>
        /// 详细页描述
        /// </summary>
        public string SO_InfoDSP
        {
            get { return _so_infodsp; }
            set { _so_infodsp = value; }
        }
        /// <summary>
        /// 详细页描述是否自动匹配
        /// </summary>
        public bool SO_InfoDSPIsMaching
        {
            get { return _so_infodspismaching; }
            set { _so_infodspismaching = value; }
        }
        /// <summary>
        /// 详细页关键词
        /// </summary>
        public string SO_InfoKW
        {
            get { return _so_infokw; }
            set { _so_infokw = value; }
        }
        /// <summary>
        /// 详细页关键词是否自动匹配
        /// </summary>
        public bool SO_InfoKWIsMaching
        {
            get { return _so_infokwismaching; }
            set { _so_infokwismaching = value; }
        }
        /// <summary>
        /// 模块中文名
        /// </summary>
        public string M_CName
        {
            // This setter is the only way to fill the value, since the full constructor leaves it
            // null.
            get { return _m_cname; }
            set { _m_cname = value; }
        }
        #endregion
        #endregion
    }
}
