/*
 * Topic category operations, each forwarded with no checks to one static data-access object made
 * once by the factory.
 */
using System;
using System.Data;
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
	public class TopicClass
	{
        private static readonly ITopicClass iTopicClass = DataAccess.CreateTopicClass();

        public int Insert(TopicClassInfo info)
        {
            return iTopicClass.Insert(info);
        }

        public int Update(TopicClassInfo info)
        {
            return iTopicClass.Update(info);
        }

        /// <summary>
        /// The ids arrive as one string, and its format is left to the data layer.
        /// </summary>
        public int Delete(string ids)
        {
            return iTopicClass.Delete(ids);
        }

        public TopicClassInfo GetItem(Int16 id)
        {
            return iTopicClass.GetItem(id);
        }

        public DataTable GetDataTable(string strWhere, string strOrderBy)
        {
            return iTopicClass.GetDataTable(strWhere, strOrderBy);
        }
	}
}
