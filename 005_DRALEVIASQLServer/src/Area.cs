/*
 * Reads areas. GetItem maps one XY_Area row to an AreaInfo or returns null, and GetSubIds finds
 * areas through their FullID path.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 地区数据访问类（XY_Area）
    /// </summary>
    public class Area : IArea
    {
        /// <summary>
        /// 取地区，没有时为 null
        /// </summary>
        public AreaInfo GetItem(int id)
        {
            DataRow row = MemberRows.First("XY_Area", "where ID=" + id);
            if (row == null)
                return null;
            AreaInfo info = new AreaInfo();
            info.ID = id;
            info.Name = MemberRows.Str(row, "Name");
            info.ParentID = MemberRows.Int(row, "ParentID");
            info.FullID = MemberRows.Str(row, "FullID");
            info.FullName = MemberRows.Str(row, "FullName");
            return info;
        }

        /// <summary>
        /// 地区及其所有下级地区的编号，逗号分隔；地区不存在时为空串
        /// </summary>
        public string GetSubIds(int id)
        {
            // Both sides are wrapped in commas so that the id matches only a whole item of FullID.
            // With id 5, FullID 1,5,12 becomes ,1,5,12, and matches %,5,%, while 1,15 becomes
            // ,1,15, and does not.
            DataTable dt = SqlHelper.ExecuteTable(CommandType.Text,
                "select ID from XY_Area where ',' + FullID + ',' like @Pattern order by ID",
                new SqlParameter("@Pattern", "%," + id + ",%"));
            List<string> ids = new List<string>();
            foreach (DataRow row in dt.Rows)
                ids.Add(row["ID"].ToString());
            // No matching rows give an empty string; the ids come out in ascending order.
            return string.Join(",", ids.ToArray());
        }
    }
}
