/*
 * Looks up a label by name with a parameterised query and saves a label's content through the
 * XYP_SaveLabel stored procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 标签数据访问类（XY_Label）
    /// </summary>
    public class Label : ILabel
    {
        public LabelInfo GetItem(string name)
        {
            // A null name is sent as an empty string, and only the first row is used if several
            // rows match.
            DataTable dt = SqlHelper.ExecuteTable(CommandType.Text, "select L_ID, L_Name, L_Content from XY_Label where L_Name=@L_Name",
                new SqlParameter("@L_Name", name ?? ""));
            if (dt.Rows.Count == 0)
                return null;
            LabelInfo info = new LabelInfo();
            info.L_ID = Convert.ToInt32(dt.Rows[0]["L_ID"]);
            info.L_Name = dt.Rows[0]["L_Name"].ToString();
            info.L_Content = dt.Rows[0]["L_Content"].ToString();
            return info;
        }

        public int Save(LabelInfo info)
        {
            // Only the name and content are sent, so whether a row is inserted or updated is left
            // to XYP_SaveLabel; L_ID is not passed.
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_SaveLabel",
                new SqlParameter("@L_Name", info.L_Name ?? ""), new SqlParameter("@L_Content", info.L_Content ?? ""));
        }
    }
}
