/*
 * Writes the settings in b_FaithSet through two stored procedures and lists all rows ordered by
 * F_ID. Parameters builds one list holding the Fath, Money, ErrFath, ErrMoney and Remark values
 * for each of the prefixes GF, HF, UF and BF, plus the four FS_ values. Update appends @F_ID to
 * that list, while Insert sends the list without it.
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
    /// 诚信值设置数据访问类（b_FaithSet）
    /// </summary>
    public class FaithSet : IFaithSet
    {
        public int Insert(FaithSetInfo info)
        {
            // Parameters returns a List so Update can append to it; Insert only converts it to an
            // array.
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertFaithSet", Parameters(info).ToArray());
        }

        public int Update(FaithSetInfo info)
        {
            List<SqlParameter> parms = Parameters(info);
            // @F_ID selects the row to change and is the only parameter that Insert does not send.
            parms.Add(new SqlParameter("@F_ID", info.F_ID));
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateFaithSet", parms.ToArray());
        }

        public DataTable GetDataTable()
        {
            return MemberRows.Select("b_FaithSet", "", "order by F_ID");
        }

        private static List<SqlParameter> Parameters(FaithSetInfo info)
        {
            // Each @..._ErrFath parameter is filled from the model's matching ..._FrrFath
            // property. The remark values are passed without the ?? "" used in the other classes.
            return new List<SqlParameter> {
                new SqlParameter("@GF_Fath", info.GF_Fath),
                new SqlParameter("@GF_Money", info.GF_Money),
                new SqlParameter("@GF_ErrFath", info.GF_FrrFath),
                new SqlParameter("@GF_ErrMoney", info.GF_ErrMoney),
                new SqlParameter("@GF_Remark", info.GF_Remark),
                new SqlParameter("@HF_Fath", info.HF_Fath),
                new SqlParameter("@HF_Money", info.HF_Money),
                new SqlParameter("@HF_ErrFath", info.HF_FrrFath),
                new SqlParameter("@HF_ErrMoney", info.HF_ErrMoney),
                new SqlParameter("@HF_Remark", info.HF_Remark),
                new SqlParameter("@UF_Fath", info.UF_Fath),
                new SqlParameter("@UF_Money", info.UF_Money),
                new SqlParameter("@UF_ErrFath", info.UF_FrrFath),
                new SqlParameter("@UF_ErrMoney", info.UF_ErrMoney),
                new SqlParameter("@UF_Remark", info.UF_Remark),
                new SqlParameter("@BF_Fath", info.BF_Fath),
                new SqlParameter("@BF_Money", info.BF_Money),
                new SqlParameter("@BF_ErrFath", info.BF_FrrFath),
                new SqlParameter("@BF_ErrMoney", info.BF_ErrMoney),
                new SqlParameter("@BF_Remark", info.BF_Remark),
                new SqlParameter("@FS_Base", info.FS_Base),
                new SqlParameter("@FS_Hot", info.FS_Hot),
                new SqlParameter("@FS_Licence", info.FS_Licence),
                new SqlParameter("@FS_Certificate", info.FS_Certificate)
            };
        }
    }
}
