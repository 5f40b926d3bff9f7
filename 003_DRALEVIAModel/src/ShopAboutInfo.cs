/*
 * Packs six descriptive strings into a read-only object. The constructor is the only place they
 * are set, and each property just returns its field.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 版权信息配置类
    /// </summary>
    public class ShopAboutInfo
    {
        #region 版权信息配置类

        private string _name;
        private string _cname;
        private string _author;
        private string _createdate;
        private string _ver;
        private string _copyright;

        /// <summary>
        /// 版权信息配置类
        /// </summary>
        public ShopAboutInfo(string name, string cname, string author, string createdate, string ver, string copyright)
        {
            // Values are stored as given, with no null check or parsing. createdate and ver stay
            // text, so no date or version format is enforced.
            _name = name;
            _cname = cname;
            _author = author;
            _createdate = createdate;
            _ver = ver;
            _copyright = copyright;
        }

        /// <summary>
        /// The property is get-only, so changing any value means building a new instance.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        public string CName
        {
            get { return _cname; }
        }

        public string Author
        {
            get { return _author; }
        }

        public string CreateDate
        {
            get { return _createdate; }
        }

        public string Ver
        {
            get { return _ver; }
        }

        public string Copyright
        {
            get { return _copyright; }
        }
        #endregion
    } 
}
