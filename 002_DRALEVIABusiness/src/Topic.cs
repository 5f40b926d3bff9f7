/*
 * Topic operations that guard their inputs before they call the shared data-access object made by
 * the factory.
 */
using System;
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
	public class Topic
	{
        private static readonly ITopic iTopic = DataAccess.CreateTopic();

        public int Insert(TopicInfo info, out int id)
        {
            // The out parameter must be set on every path, so a null topic sets it to 0 and
            // returns 0.
            if (info is null)
            {
                id = 0;
                return 0;
            }
            return iTopic.Insert(info, out id);
        }

        public int Update(TopicInfo info)
        {
            if (info is null)
            {
                return 0;
            }
            return iTopic.Update(info);
        }

        public void UpdateState(int id, Int16 state)
        {
            // Non-positive ids are ignored without a call, and the method gives the caller no sign
            // that anything was skipped.
            if (id <= 0)
            {
                return;
            }
            iTopic.UpdateState(id, state);
        }

        public void UpdateCommend(int id, Int16 commend)
        {
            if (id <= 0)
            {
                return;
            }
            iTopic.UpdateCommend(id, commend);
        }

        public int Delete(string ids)
        {
            // An empty id list returns 0 so no delete statement reaches the data layer.
            if (string.IsNullOrEmpty(ids) || ids.Equals(""))
            {
                return 0;
            }
            return iTopic.Delete(ids);
        }

        public TopicInfo GetItem(int id)
        {
            // Non-positive ids give null at once, with no query.
            if (id <= 0)
            {
                return null;
            }
            return iTopic.GetItem(id);
        }
	}
}
