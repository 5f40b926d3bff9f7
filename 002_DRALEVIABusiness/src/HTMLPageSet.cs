/*
 * Reads and writes the settings for automatic static page generation, passing each call and its
 * where and order strings unchanged to the data access layer.
 */
using System.Data;
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 静态页自动生成的设置
    /// </summary>
    public class HTMLPageSet
    {
        private static readonly IHTMLPageSet dal = DataAccess.CreateHTMLPageSet();

        public int Insert(HtmlPageSetInfo info)
        {
            return dal.Insert(info);
        }

        public int Update(HtmlPageSetInfo info)
        {
            return dal.Update(info);
        }

        public DataTable GetDataTable(string strWhere, string strOrderBy)
        {
            return dal.GetDataTable(strWhere, strOrderBy);
        }
    }
}
