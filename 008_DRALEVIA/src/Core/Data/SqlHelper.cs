/*
 * Runs ADO.NET commands against the SQL Server database named by the "ConnectionString" entry of
 * connectionStrings, opening a new connection for each call. Every command is built by
 * CreateCommand. ExecuteNonQuery and ExecuteTable close their connection before they return.
 * ExecuteReader hands its open connection to the returned reader, so the caller must close or
 * dispose that reader. The overloads that take only a string run plain text without parameters,
 * and GetDataTable and DeleteByWhere are stored-procedure shortcuts over ExecuteTable and
 * ExecuteNonQuery.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace DRALEVIA.Core.Data
{
    /// <summary>
    /// 数据库访问帮助类：连接字符串取自配置文件 connectionStrings 中的 ConnectionString
    /// </summary>
    public static class SqlHelper
    {
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public static string ConnectionString
        {
            // The collection's indexer gives null for a missing entry, so reading
            // .ConnectionString then throws NullReferenceException; the entry is looked up again
            // on every access.
            get { return ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString; }
        }

        private static SqlCommand CreateCommand(SqlConnection conn, CommandType type, string text, SqlParameter[] parms)
        {
            SqlCommand cmd = new SqlCommand(text, conn);
            cmd.CommandType = type;
            if (parms != null)
            {
                foreach (SqlParameter p in parms)
                {
                    // ADO.NET treats a null Value as "not supplied", which makes a procedure use
                    // its default or fail; DBNull sends an actual NULL. Output, InputOutput and
                    // ReturnValue parameters are left untouched.
                    if (p.Value == null && p.Direction == ParameterDirection.Input)
                        p.Value = DBNull.Value;
                    // SqlParameterCollection.Add throws if the same SqlParameter object is still
                    // held by another command, which is why each caller below clears the
                    // collection after running.
                    cmd.Parameters.Add(p);
                }
            }
            return cmd;
        }

        /// <summary>
        /// 执行SQL语句，返回影响行数
        /// </summary>
        public static int ExecuteNonQuery(string sql)
        {
            return ExecuteNonQuery(CommandType.Text, sql);
        }

        /// <summary>
        /// 执行命令，返回影响行数；输出参数在返回后可读
        /// </summary>
        public static int ExecuteNonQuery(CommandType type, string text, params SqlParameter[] parms)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            using (SqlCommand cmd = CreateCommand(conn, type, text, parms))
            {
                conn.Open();
                int result = cmd.ExecuteNonQuery();
                // Clearing detaches the parameters so the caller can pass the same objects to
                // another call; output values remain readable on those SqlParameter objects.
                cmd.Parameters.Clear();
                return result;
            }
        }

        /// <summary>
        /// 执行SQL语句，返回SqlDataReader（关闭Reader时关闭连接）
        /// </summary>
        public static SqlDataReader ExecuteReader(string sql)
        {
            return ExecuteReader(CommandType.Text, sql);
        }

        /// <summary>
        /// 执行命令，返回SqlDataReader（关闭Reader时关闭连接）
        /// </summary>
        public static SqlDataReader ExecuteReader(CommandType type, string text, params SqlParameter[] parms)
        {
            // The connection is deliberately not in a using block: CommandBehavior.CloseConnection
            // closes it when the returned reader is closed.
            SqlConnection conn = new SqlConnection(ConnectionString);
            try
            {
                SqlCommand cmd = CreateCommand(conn, type, text, parms);
                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();
                return reader;
            }
            catch
            {
                // The connection is closed here only on failure; on success it belongs to the
                // reader.
                conn.Close();
                throw;
            }
        }

        /// <summary>
        /// 执行SQL语句，返回DataTable
        /// </summary>
        public static DataTable ExecuteTable(string sql)
        {
            return ExecuteTable(CommandType.Text, sql);
        }

        /// <summary>
        /// 执行命令，返回DataTable
        /// </summary>
        public static DataTable ExecuteTable(CommandType type, string text, params SqlParameter[] parms)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            using (SqlCommand cmd = CreateCommand(conn, type, text, parms))
            using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
            {
                DataTable dt = new DataTable();
                // Fill opens the closed connection itself and closes it again, so no Open call is
                // needed.
                adapter.Fill(dt);
                cmd.Parameters.Clear();
                return dt;
            }
        }

        /// <summary>
        /// 执行存储过程，返回DataTable
        /// </summary>
        public static DataTable GetDataTable(string procName, params SqlParameter[] parms)
        {
            return ExecuteTable(CommandType.StoredProcedure, procName, parms);
        }

        /// <summary>
        /// 执行删除存储过程，返回影响行数；失败返回-2
        /// </summary>
        public static int DeleteByWhere(string procName, params SqlParameter[] parms)
        {
            try
            {
                return ExecuteNonQuery(CommandType.StoredProcedure, procName, parms);
            }
            catch (Exception)
            {
                // Any exception, such as a missing procedure or an unreachable server, gives -2.
                // Row counts are 0 or more, and -1 appears under SET NOCOUNT ON, so -2 can only
                // mean failure.
                return -2;
            }
        }
    }
}
