/*
 * Persists topics in the XY_Topic table. Insert and Update call stored procedures with typed
 * parameters, and Insert reads the new row's ID back from an output parameter. State, recommend,
 * delete and single-row reads build SQL text directly and run it through SqlHelper. The only
 * values concatenated into that text are ints, shorts and the result of ToIdList. GetItem maps the
 * row by column position, so it depends on the table's column order.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 专题的数据访问类
    /// </summary>
    public class Topic : ITopic
    {
        #region ITopic 成员

        ///<summary>
        ///添加专题
        ///</summary>
        ///<param name="info">专题对象</param>
        ///<param name="id">返回ID</param>
        ///<returns>影响行数</returns>
        public int Insert(TopicInfo info, out int id)
        {
            // @ID gets a type but no value because it carries the new ID back out; it has to stay
            // at index 0, where the code below reads it.
            SqlParameter[] parameters = new SqlParameter[] 
            {
                new SqlParameter("@ID", SqlDbType.Int), 
			    new SqlParameter("@CName",info.CName),
                new SqlParameter("@EName",info.EName),
                new SqlParameter("@TCID",info.TCID),
                new SqlParameter("@TemplatePath",info.TemplatePath),
                new SqlParameter("@URL",info.URL),
                new SqlParameter("@Flag",info.Flag),
                new SqlParameter("@Commend",info.Commend)
            };
            
            // Without Output direction, the ID assigned by the procedure would not be copied back
            // into parameters[0].Value.
            parameters[0].Direction = ParameterDirection.Output;

            int result = SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertTopic", parameters);

            // id is filled only when a row was affected and the output is not null, e.g. result 1
            // with output 42 gives id = 42; in every other case id is 0.
            if(result > 0)
            {
                if(parameters[0].Value != null)
                {
                    id = int.Parse(parameters[0].Value.ToString());
                }
                else
                {
                    id = 0;
                }
            }
            else
            {
                id = 0;
            }

            return result;
        }

        ///<summary>
        ///更新专题
        ///</summary>
        ///<param name="info">专题对象</param>
        ///<returns>影响行数</returns>
        public int Update(TopicInfo info)
        {
            SqlParameter[] parameters = new SqlParameter[] 
            {
                new SqlParameter("@ID", info.ID), 
			    new SqlParameter("@CName",info.CName),
                new SqlParameter("@EName",info.EName),
                new SqlParameter("@TCID",info.TCID),
                new SqlParameter("@TemplatePath",info.TemplatePath),
                new SqlParameter("@URL",info.URL),
                new SqlParameter("@Flag",info.Flag),
                new SqlParameter("@Commend",info.Commend)
            };
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateTopic", parameters);
        }

        ///<summary>
        ///更新专题状态
        ///</summary>
        ///<param name="id">专题ID</param>
        ///<param name="state">状态</param>
        public void UpdateState(int id, short state)
        {
            // Both values are numeric, so their text goes straight into the statement, e.g. id 5
            // and state 1 give update XY_Topic set State = 1 where ID = 5. Nothing is returned, so
            // callers cannot tell whether a row matched.
            string sql = " update XY_Topic set State = " + state.ToString() + " where ID = " + id.ToString();
            SqlHelper.ExecuteNonQuery(sql);
        }

        ///<summary>
        ///更新专题推荐
        ///</summary>
        ///<param name="id">专题ID</param>
        ///<param name="commend">推荐</param>
        public void UpdateCommend(int id, short commend)
        {
            // Same pattern as UpdateState, applied to the Commend column.
            string sql = " update XY_Topic set Commend = " + commend.ToString() + " where ID = " + id.ToString();
            SqlHelper.ExecuteNonQuery(sql);
        }

        ///<summary>
        ///删除专题
        ///</summary>
        ///<param name="ids">专题ID列表，以逗号隔开</param>
        ///<returns>影响行数</returns>
        public int Delete(string ids)
        {
            // ToIdList throws on an empty or non-numeric list, so the statement never runs in that
            // case.
            string sql = " delete from XY_Topic where ID in (" + ToIdList(ids) + ") ";
            return SqlHelper.ExecuteNonQuery(sql);
        }

        ///<summary>
        ///将逗号隔开的ID列表转换为数字列表
        ///</summary>
        private static string ToIdList(string ids)
        {
            // Each piece is trimmed, parsed as a long and printed back, e.g. "1, 02" gives "1,2";
            // null or empty input parses as one empty piece and throws FormatException.
            string[] parts = (ids ?? "").Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = long.Parse(parts[i].Trim()).ToString();
            }
            return string.Join(",", parts);
        }

        ///<summary>
        ///按ID获取专题对象
        ///</summary>
        ///<param name="id">专题ID</param>
        ///<returns>专题对象</returns>
        public TopicInfo GetItem(int id)
        {
            TopicInfo info = null;
            // select * makes the reads by ordinal below depend on the table's column order.
            string sql = " select * from XY_Topic where ID = " + id.ToString();
            using (SqlDataReader sdr = SqlHelper.ExecuteReader(sql))
            {
                if (sdr.Read())
                {
                    // Ordinals 0 to 10 must be ID (int), CName, EName, TCID (smallint),
                    // TemplatePath, URL, Flag (bit), ShowNum (int), State, Commend (bit) and
                    // AddTime; each typed getter throws if its column has another SQL type or is
                    // NULL.
                    info = new TopicInfo();
                    info.ID = sdr.GetInt32(0);
                    info.CName = sdr.GetString(1);
                    info.EName = sdr.GetString(2);
                    info.TCID = sdr.GetInt16(3);
                    info.TemplatePath = sdr.GetString(4);
                    info.URL = sdr.GetString(5);
                    info.Flag = sdr.GetBoolean(6);
                    info.ShowNum = sdr.GetInt32(7);
                    info.State = sdr.GetBoolean(8);
                    info.Commend = sdr.GetBoolean(9);
                    info.AddTime = sdr.GetDateTime(10);
                }
            }
            // Null when no topic has the ID.
            return info;
        }

        #endregion
    }
}
