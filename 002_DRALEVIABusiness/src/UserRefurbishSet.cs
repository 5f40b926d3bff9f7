/*
 * Business wrapper for per-user refresh settings: each method hands its arguments unchanged to one
 * static data-access object created by the factory when the type is first used.
 */
using System;
using System.Data;
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    public class UserRefurbishSet
    {
        private static readonly IUserRefurbishSet iUserRefurbishSet = DataAccess.CreateUserRefurbishSet();

        public int Insert(UserRefurbishSetInfo ers)
        {
            return iUserRefurbishSet.Insert(ers);
        }

        public int Update(UserRefurbishSetInfo ers)
        {
            return iUserRefurbishSet.Update(ers);
        }

        /// <summary>
        /// Passes the user id, the S_ID and the type string to the data layer and returns its
        /// integer answer unchanged.
        /// </summary>
        public int GetUserRefursh(long U_ID, long S_ID, string type)
        {
            return iUserRefurbishSet.GetUserRefursh(U_ID, S_ID, type);
        }

        public DataTable GetDataTable(long U_ID, long S_ID, string Type)
        {
            return iUserRefurbishSet.GetDataTable(U_ID, S_ID, Type);
        }

        /// <summary>
        /// The ids arrive as one string, and the data layer decides how to split it.
        /// </summary>
        public int Delete(string R_IDS)
        {
            return iUserRefurbishSet.Delete(R_IDS);
        }

        public UserRefurbishSetInfo GetItem(long R_ID)
        {
            return iUserRefurbishSet.GetItem(R_ID);
        }
    }
}
