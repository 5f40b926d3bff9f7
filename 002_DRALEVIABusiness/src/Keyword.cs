/*
 * Maintains the bidding keyword dictionary. It rejects empty names itself and leaves duplicate
 * checks to the data access layer.
 */
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 竞价关键字字典
    /// </summary>
    public class Keyword
    {
        private static readonly IKeyword dal = DataAccess.CreateKeyword();

        /// <summary>
        /// 添加关键字；已有同名关键字时返回 -1，会员搜索（KI_Sign 为 false）的同名关键字搜索次数加 1
        /// </summary>
        public int Insert(KeywordInfo info)
        {
            // An empty or null KI_Name returns -2 before reaching the database; a duplicate gives
            // -1 from the data layer.
            return string.IsNullOrEmpty(info.KI_Name) ? -2 : dal.Insert(info);
        }

        /// <summary>
        /// 改关键字名称；与其他关键字同名时返回 -1
        /// </summary>
        public int Update(KeywordInfo info)
        {
            // Uses the same empty-name rule as Insert, so -2 means no name and -1 means a clash
            // with another keyword.
            return string.IsNullOrEmpty(info.KI_Name) ? -2 : dal.Update(info);
        }

        public int Delete(string ids)
        {
            return dal.Delete(ids);
        }

        /// <summary>
        /// 使用该关键字的竞价批次数（大于 0 时不能修改、删除）
        /// </summary>
        public int GetEstate(int id)
        {
            return dal.GetEstate(id);
        }

        /// <summary>
        /// 取关键字，没有时为 null
        /// </summary>
        public KeywordInfo GetItem(int id)
        {
            return dal.GetItem(id);
        }

        public string GetKeywordName(int id)
        {
            KeywordInfo info = dal.GetItem(id);
            // A missing keyword id gives an empty string rather than null.
            return info == null ? "" : info.KI_Name;
        }
    }
}
