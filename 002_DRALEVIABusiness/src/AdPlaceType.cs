/*
 * Business layer for ad place types that rejects an empty name before insert or update and
 * otherwise delegates to a shared IAdPlaceType from DataAccess; GetAdPlaceTypeName builds its own
 * where clause over GetDataTable.
 */
using System.Data;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 广告位类别
    /// </summary>
    public class AdPlaceType
    {
        /// <summary>
        /// Static, so every AdPlaceType instance uses the one object created when the type
        /// initializes.
        /// </summary>
        private static readonly IAdPlaceType dal = DataAccess.CreateAdPlaceType();

        /// <summary>
        /// 添加类别，id 得到新编号；名称为空时返回 -2，已有同名类别时返回 -1
        /// </summary>
        public int Insert(AdPlaceTypeInfo info, ref int id)
        {
            // Short-circuits on a null or empty name, so the data layer is not called and id keeps
            // its incoming value.
            return string.IsNullOrEmpty(info.AT_Name) ? -2 : dal.Insert(info, ref id);
        }

        /// <summary>
        /// 修改类别；名称为空或与其他类别同名时返回负数
        /// </summary>
        public int Update(AdPlaceTypeInfo info)
        {
            return string.IsNullOrEmpty(info.AT_Name) ? -2 : dal.Update(info);
        }

        /// <summary>
        /// Passes the ids string to the data layer unchanged and returns its result.
        /// </summary>
        public int Delete(string ids)
        {
            return dal.Delete(ids);
        }

        /// <summary>
        /// 若干类别的下级类别数
        /// </summary>
        public int GetSonType(string ids)
        {
            return dal.GetSonType(ids);
        }

        public string GetAdPlaceTypeName(int id)
        {
            // The clause carries its own where keyword, e.g. id 7 gives "where AT_ID=7"; the order
            // argument is left empty.
            DataTable dt = dal.GetDataTable("where AT_ID=" + id, "");
            // Returns an empty string rather than null when no row matches; otherwise the first
            // row's AT_Name.
            return dt.Rows.Count > 0 ? dt.Rows[0]["AT_Name"].ToString() : "";
        }

        /// <summary>
        /// b_AdPlaceType 的行；where、order 含关键字
        /// </summary>
        public DataTable GetDataTable(string where, string order)
        {
            return dal.GetDataTable(where, order);
        }
    }
}
