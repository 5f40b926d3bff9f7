/*
 * Forwards system message operations to one static data-access object, passing arguments through
 * unchanged.
 */
using System.Data;
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    public class SysMessage
    {
        private static readonly ISysMessage sm = DataAccess.CreateSysMessage();

        public int Insert(SysMessageInfo sminfo)
        {
            return sm.Insert(sminfo);
        }

        public int Update(SysMessageInfo sminfo)
        {
            return sm.Update(sminfo);
        }

        /// <summary>
        /// The ids go through as one string; the data layer decides how to read more than one id
        /// from it.
        /// </summary>
        public int Delete(string smids)
        {
            return sm.Delete(smids);
        }

        public DataTable GetDataTable(string strWhere, string OrderBy)
        {
            return sm.GetDataTable(strWhere, OrderBy);
        }

        public SysMessageInfo GetItem(int smid)
        {
            return sm.GetItem(smid);
        }
    }
}
