/*
 * Business-layer wrapper for news records: each method checks its argument and, if it passes,
 * forwards the call to one shared data-access object that the factory creates once for the class.
 * Bad input never reaches that object; instead the methods return -2, or null for lookups.
 */
using System;
using System.Data;

using DRALEVIA.Model;
using DRALEVIA.IDateAccess;
using DRALEVIA.DBFactory;

namespace DRALEVIA.Business
{
    public class AnomulyNews
    {
        /// <summary>
        /// Static, so every instance of this class shares the one data-access object made when the
        /// type is first used.
        /// </summary>
        private static readonly IAnomulyNews ian = DataAccess.CreateAnomulyNews();

        public int Insert(AnomulyNewsInfo ai)
        {
            // A null record returns -2 without touching the data layer, so callers can tell an
            // argument failure apart from the data layer's own result codes.
            if (object.Equals(null,ai))
            {
                return -2;
            }
            return ian.Insert(ai);
        }

        public int Update(AnomulyNewsInfo ai)
        {
            if (object.Equals(null,ai))
            {
                return -2;
            }
            return ian.Update(ai);
        }

        public int Delete(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return -2;
            }
            return ian.Delete(id);
        }

        public AnomulyNewsInfo GetItem(long aiid)
        {
            AnomulyNewsInfo ai = null;
            // Ids of zero or below are treated as "no record" and yield null with no query.
            if (aiid <= 0)
            {
                return ai;
            }
            return ian.GetItem(aiid);
        }

        public DataTable GetDataTable(string strWhere, string Order)
        {
            DataTable dt = null;
            // An empty filter yields null instead of a table, so this method never runs an
            // unfiltered query.
            if (string.IsNullOrEmpty(strWhere))
            {
                return dt;
            }
            return ian.GetDataTable(strWhere, Order);
        }

        public int SetIsCommend(long aiid, bool IsCommend)
        {
            // A non-positive id is rejected with -2, the same code the insert and update methods
            // use.
            if (aiid <= 0 || object.Equals(null,IsCommend))
            {
                return -2;
            }
            return ian.SetIsCommend(aiid, IsCommend);
        }
    }
}
