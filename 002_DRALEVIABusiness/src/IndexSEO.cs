/*
 * Passes home-page SEO records straight to one static data-access object made once by the factory,
 * with no checks of its own.
 */
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
	public class IndexSEO
    {
        private static readonly IIndexSEO iIndexSEO = DataAccess.CreateIndexSEO();

        public int Insert(IndexSEOInfo eis)
        {
            return iIndexSEO.Insert(eis);
        }

        public int Update(IndexSEOInfo eis)
        {
            return iIndexSEO.Update(eis);
        }

        public IndexSEOInfo GetItem(string moduleName)
        {
            return iIndexSEO.GetItem(moduleName);
        }
	}
}
