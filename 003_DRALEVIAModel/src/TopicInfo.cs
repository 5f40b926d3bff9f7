using System;

namespace DRALEVIA.Model
{
    /// <summary>
    /// No constructor: strings start null, numbers at 0, flags false, and AddTime at
    /// DateTime.MinValue. AddTime is not stamped automatically.
    /// </summary>
    public class TopicInfo
    {
        private int id;
        /// <summary>
        /// 中文标题
        /// </summary>
        private string cName;

        /// <summary>
        /// 英文标题
        /// </summary>
        private string eName;

        public int ID
        {
            set { id = value; }
            get { return id; }
        }
        /// <summary>
        /// 中文标题
        /// </summary>
        public string CName
        {
            get { return cName; }
            set { cName = value; }
        }

        /// <summary>
        /// 英文标题
        /// </summary>
        public string EName
        {
            get { return eName; }
            set { eName = value; }
        }

        /// <summary>
        /// topic分类
        /// </summary>
        private Int16 tCID;

        /// <summary>
        /// 模板路径
        /// </summary>
        private string templatePath;

        /// <summary>
        /// 后缀名
        /// </summary>
        private string uRL;

        /// <summary>
        /// 扩展名
        /// </summary>
        private bool flag;

        /// <summary>
        /// 生成新闻页个数
        /// </summary>
        private int showNum;

        /// <summary>
        /// 状态
        /// </summary>
        private bool state;

        /// <summary>
        /// 是否推荐
        /// </summary>
        private bool commend;

        /// <summary>
        /// 添加日期
        /// </summary>
        private DateTime addTime;

        /// <summary>
        /// 静态页面生成路径
        /// </summary>
        private string hTMLPage;

        /// <summary>
        /// topic分类
        /// </summary>
        public Int16 TCID
        {
            // Same Int16 type as TopicClassInfo.ID, so category IDs above 32767 cannot be stored.
            get { return tCID; }
            set { tCID = value; }
        }

        /// <summary>
        /// 模板路径
        /// </summary>
        public string TemplatePath
        {
            get { return templatePath; }
            set { templatePath = value; }
        }

        /// <summary>
        /// 后缀名
        /// </summary>
        public string URL
        {
            get { return uRL; }
            set { uRL = value; }
        }

        /// <summary>
        /// 扩展名
        /// </summary>

        public bool Flag
        {
            get { return flag; }
            set { flag = value; }
        }

        /// <summary>
        /// 生成新闻页个数
        /// </summary>

        public int ShowNum
        {
            // Any int is accepted, and nothing here rejects zero or negative counts.
            get { return showNum; }
            set { showNum = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>

        public bool State
        {
            // State and Commend are separate flags, and setting one does not change the other.
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// 是否推荐
        /// </summary>

        public bool Commend
        {
            get { return commend; }
            set { commend = value; }
        }

        /// <summary>
        /// 添加日期
        /// </summary>

        public DateTime AddTime
        {
            get { return addTime; }
            set { addTime = value; }
        }

        /// <summary>
        /// 静态页面生成路径
        /// </summary>

        public string HTMLPage
        {
            // Only a path string; nothing here checks that it exists or that it relates to
            // TemplatePath or URL.
            get { return hTMLPage; }
            set { hTMLPage = value; }
        }
    }
}
