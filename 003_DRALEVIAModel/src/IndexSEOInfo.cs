/*
 * Carries one set of page metadata values keyed by IS_ID and ModuleName, as plain get/set
 * properties with no constructor and no validation.
 */
namespace DRALEVIA.Model
{
  public class IndexSEOInfo
    {
        #region 私有变量

        /// <summary>
        /// With no constructor, every string here stays null and IS_ID stays 0 until assigned, so
        /// code reading a new instance must allow for null text.
        /// </summary>
        private int _IS_ID;
        private string _ModuleName;
        private string _IS_Title;
        private string _IS_DSP;
        private string _IS_KW;
        private bool _IS_Robots;
        private string _IS_Nav;

        #endregion
        #region 公有方法

        #region Property

        public int IS_ID
        {
            get { return _IS_ID; }
            set { _IS_ID = value; }
        }

        public string ModuleName {
            get { return _ModuleName; }
            set { _ModuleName = value; }

        }

        public string IS_Title
        {
            get { return _IS_Title; }
            set { _IS_Title = value; }
        }

        public string IS_DSP
        {
            get { return _IS_DSP; }
            set { _IS_DSP = value; }
        }

        public string IS_KW
        {
            get { return _IS_KW; }
            set { _IS_KW = value; }
        }

        /// <summary>
        /// Unlike the text properties, this is a flag, and it defaults to false on a new instance.
        /// </summary>
        public bool IS_Robots
        {
            get { return _IS_Robots; }
            set { _IS_Robots = value; }
        }

        public string IS_Nav
        {
            get { return _IS_Nav; }
            set { _IS_Nav = value; }
        }
        #endregion
        #endregion
    }
}
