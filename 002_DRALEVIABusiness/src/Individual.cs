/*
 * Adds, updates and reads personal member profiles keyed by member id; CheckUser uses GetItem for
 * members whose Type is false.
 */
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 个人会员资料
    /// </summary>
    public class Individual
    {
        private static readonly IIndividual dal = DataAccess.CreateIndividual();

        public int Insert(IndividualInfo info)
        {
            return dal.Insert(info);
        }

        public int Update(IndividualInfo info)
        {
            return dal.Update(info);
        }

        /// <summary>
        /// 取个人资料，没有时为 null
        /// </summary>
        public IndividualInfo GetItem(long userId)
        {
            return dal.GetItem(userId);
        }
    }
}
