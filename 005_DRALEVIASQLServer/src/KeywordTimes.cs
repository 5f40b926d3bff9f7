/*
 * Manages keyword bidding batches in k_KeywordTimes. Insert and Update share one parameter array
 * from Parms, and Insert returns -1 instead of writing when the title already exists. Single rows
 * are read from the table, while lists come from the XYV_KeywordTimes view. SetKeywordTimesEnd
 * closes a batch through a stored procedure, using Run to add a return-value parameter, plus an
 * output parameter that carries the procedure's message back.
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
    /// 关键字竞价批次数据访问类（k_KeywordTimes，视图 XYV_KeywordTimes）
    /// </summary>
    public class KeywordTimes : IKeywordTimes
    {
        public int Insert(KeywordTimesInfo info)
        {
            // Only Insert checks titles this way.
            if (BrandType.Count("select count(*) from k_KeywordTimes where KT_Title=@KT_Title", new SqlParameter("@KT_Title", info.KT_Title)) > 0)
                return -1;
            // Callers can tell a duplicate (-1 from the check above) from the result of the
            // insert.
            return SqlHelper.ExecuteNonQuery(CommandType.Text,
                "insert into k_KeywordTimes (KT_Title, KI_ID, KT_BasePrice, KT_FixedPrice, KT_BeginTime, KT_EndTime, KT_AddMin, KT_AddMax, KT_PutTime, KT_PutEndTime)" +
                " values (@KT_Title, @KI_ID, @KT_BasePrice, @KT_FixedPrice, @KT_BeginTime, @KT_EndTime, @KT_AddMin, @KT_AddMax, @KT_PutTime, @KT_PutEndTime)", Parms(info));
        }

        public int Update(KeywordTimesInfo info)
        {
            // Rows are matched by @KT_ID from Parms, so info.KT_ID must hold the existing batch
            // number; every other listed column is overwritten from info.
            return SqlHelper.ExecuteNonQuery(CommandType.Text,
                "update k_KeywordTimes set KT_Title=@KT_Title, KI_ID=@KI_ID, KT_BasePrice=@KT_BasePrice, KT_FixedPrice=@KT_FixedPrice, KT_BeginTime=@KT_BeginTime," +
                " KT_EndTime=@KT_EndTime, KT_AddMin=@KT_AddMin, KT_AddMax=@KT_AddMax, KT_PutTime=@KT_PutTime, KT_PutEndTime=@KT_PutEndTime where KT_ID=@KT_ID", Parms(info));
        }

        private static SqlParameter[] Parms(KeywordTimesInfo info)
        {
            // Only the title gets a null fallback.
            return new SqlParameter[] {
                new SqlParameter("@KT_ID", info.KT_ID), new SqlParameter("@KT_Title", info.KT_Title ?? ""), new SqlParameter("@KI_ID", info.KI_ID),
                new SqlParameter("@KT_BasePrice", info.KT_BasePrice), new SqlParameter("@KT_FixedPrice", info.KT_FixedPrice),
                new SqlParameter("@KT_BeginTime", info.KT_BeginTime), new SqlParameter("@KT_EndTime", info.KT_EndTime),
                new SqlParameter("@KT_AddMin", info.KT_AddMin), new SqlParameter("@KT_AddMax", info.KT_AddMax),
                new SqlParameter("@KT_PutTime", info.KT_PutTime), new SqlParameter("@KT_PutEndTime", info.KT_PutEndTime)
            };
        }

        public int Delete(string ids)
        {
            return MemberRows.Delete("k_KeywordTimes", "where KT_ID in (" + MemberRows.IdList(ids) + ")");
        }

        public int GetEstate(long id)
        {
            // A count above zero means k_UserContestTimes rows reference this batch.
            return BrandType.Count("select count(*) from k_UserContestTimes where KT_ID=" + id);
        }

        public KeywordTimesInfo GetItem(long id)
        {
            DataRow r = MemberRows.First("k_KeywordTimes", "where KT_ID=" + id);
            if (r == null)
                return null;
            // The constructor takes the values by position, so the argument order must follow its
            // signature. Prices and times use Convert directly, and Convert throws on DBNull,
            // while the MemberRows helpers turn NULL into 0 or false.
            return new KeywordTimesInfo(id, MemberRows.Str(r, "KT_Title"), MemberRows.Int(r, "KI_ID"), Convert.ToDecimal(r["KT_BasePrice"]),
                Convert.ToDecimal(r["KT_FixedPrice"]), Convert.ToDateTime(r["KT_BeginTime"]), Convert.ToDateTime(r["KT_EndTime"]),
                MemberRows.Int(r, "KT_AddMin"), MemberRows.Int(r, "KT_AddMax"), Convert.ToDateTime(r["KT_PutTime"]),
                Convert.ToDateTime(r["KT_PutEndTime"]), MemberRows.Bool(r, "KT_EndSign"));
        }

        public DataTable GetDataTable(string where, string order, string fields, int top)
        {
            // The query is joined as text. For example, top 10, fields "KT_ID,KT_Title", where
            // "where KI_ID=3" and order "order by KT_ID desc" give "select top 10 KT_ID,KT_Title
            // from XYV_KeywordTimes where KI_ID=3 order by KT_ID desc". A top of 0 or less leaves
            // out the top clause, and callers must include the where and order by keywords
            // themselves.
            return SqlHelper.ExecuteTable("select " + (top > 0 ? "top " + top + " " : "") + fields + " from XYV_KeywordTimes " + where + " " + order);
        }

        public int SetKeywordTimesEnd(long id, bool cash, ref string result)
        {
            // An output parameter sized at 4000 characters receives the procedure's message.
            SqlParameter output = new SqlParameter("@Result", SqlDbType.NVarChar, 4000);
            output.Direction = ParameterDirection.Output;
            int ret = Run("XYP_SetKeywordTimesEnd", new SqlParameter("@KT_ID", id), new SqlParameter("@Cash", cash), output);
            // A NULL message becomes an empty string, and the procedure's RETURN value is passed
            // back unchanged.
            result = output.Value == DBNull.Value ? "" : (string)output.Value;
            return ret;
        }

        /// <summary>
        /// 执行存储过程，返回其 RETURN 值
        /// </summary>
        internal static int Run(string procName, params SqlParameter[] parms)
        {
            // Run copies the caller's parameters into a new array with the ReturnValue parameter
            // last, so the array the caller passed is not changed.
            SqlParameter ret = new SqlParameter("@RETURN_VALUE", SqlDbType.Int);
            ret.Direction = ParameterDirection.ReturnValue;
            SqlParameter[] all = new SqlParameter[parms.Length + 1];
            parms.CopyTo(all, 0);
            all[parms.Length] = ret;
            SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, procName, all);
            // The row count from ExecuteNonQuery is ignored; only the procedure's RETURN value is
            // returned.
            return (int)ret.Value;
        }
    }
}
