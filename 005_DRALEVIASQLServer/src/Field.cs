/*
 * Stores and looks up extension field definitions in the XY_Field table, keyed by a category id
 * and a module name, using SqlHelper with stored procedures and inline SQL. Inserts and reads go
 * through XYP_InsertField and XYP_GetField. Deleting by category and module removes the definition
 * rows and then drops the matching b_FieldContent content table. GetFieldTableName builds a
 * content table name from a PID returned by a stored procedure. The existence checks only test
 * whether a first row comes back. No state is shared between calls.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    public class Field:IField
    {
        public Field()
        {

        }
        #region IField 成员

        /// <summary>
        /// 插入字段信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public int Insert(FieldInfo info)
        { 
            // Parameter names match those of XYP_InsertField, and the method returns
            // SqlHelper.ExecuteNonQuery's result for that procedure unchanged.
            SqlParameter[] parms ={
                                      new SqlParameter("@TypeId", info.TypeId ), 
                                      new SqlParameter("@ModuleName", info.ModuleName), 
                                      new SqlParameter("@EName", info.EName), 
                                      new SqlParameter("@CName", info.CName), 
                                      new SqlParameter("@Type", info.Type ), 
                                      new SqlParameter("@Description", info.Description), 
                                      new SqlParameter("@SelectValue", info.SelectValue ), 
                                      new SqlParameter("@IsUnique", info.IsUnique), 
                                      new SqlParameter("@IsNotNull", info.IsNotNull ), 
                                      new SqlParameter("@IsTag", info.IsTag)
                                   };

            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertField", parms); 
        }

        /// <summary>
        /// 根据栏目Id和模块删除数据（一个栏目只能建立一个扩展字段表）
        /// </summary>
        /// <param name="typeId"></param>
        /// <param name="moduleName"></param>
        /// <returns></returns>
        public int Delete(long typeId, string moduleName)
        {
            // The filter reaches usp_DeleteByWhere as literal SQL text, so typeId is concatenated
            // directly and moduleName goes through EscapeSql; typeId 5 and module a'b give where
            // TypeId=5 and moduleName='a''b'.
            SqlParameter[] parms ={ 
                                      new SqlParameter("@strwhere","where TypeId="+typeId+" and moduleName='"+EscapeSql(moduleName)+"'"),  
                                      new SqlParameter("@strTableName","XY_Field")  
                                  };
            int result = 0;
            result = SqlHelper.DeleteByWhere("usp_DeleteByWhere", parms);
            // The content table is dropped unless DeleteByWhere returned -2. Its name is
            // b_FieldContent plus the module plus typeId, with any ] doubled so it stays inside
            // the brackets; "Article" and 5 give [b_FieldContentArticle5]. The drop's own result
            // is not returned.
            if (result != -2)
                SqlHelper.ExecuteNonQuery(" drop table [b_FieldContent" + (moduleName ?? "").Replace("]", "]]") + typeId + "] ");
            return result;
        }

        /// <summary>
        /// 删除字段
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public int Delete(long Id)
        {
            // Removes one definition row by its Id, and no content table is dropped here.
            SqlParameter[] parms ={ 
                                      new SqlParameter("@strwhere","where Id="+Id),
                                      new SqlParameter("@strTableName","XY_Field")
                                  };
            return SqlHelper.DeleteByWhere("usp_DeleteByWhere", parms);
        }

        /// <summary>
        /// 获取某个栏目下的字段信息表
        /// </summary>
        /// <param name="typeId"></param>
        /// <param name="moduleName"></param>
        /// <returns></returns>
        public DataTable GetDataTable(long typeId, string moduleName)
        {
            // moduleName is passed to XYP_GetField exactly as given, null included.
            SqlParameter[] parms ={
                                      new SqlParameter("@TypeID", typeId),
                                      new SqlParameter("@ModuleName", moduleName)
                                  };

            return SqlHelper.ExecuteTable(CommandType.StoredProcedure, "XYP_GetField", parms);
        }

        /// <summary>
        /// 根据支持，模块获取当前储存字段信息表的表名 
        /// </summary>
        /// <param name="typeId"></param>
        /// <param name="moduleName"></param>
        /// <returns></returns>
        public string GetFieldTableName(long typeId, string moduleName)
        {
            SqlParameter[] parms ={
									    new SqlParameter("@TypeId", typeId),
									    new SqlParameter("@ModuleName", moduleName),
									    new SqlParameter("@PID", SqlDbType.BigInt)};
            // @PID is output only: the procedure fills it, and its value is read back from
            // parms[2] after the call.
            parms[2].Direction = ParameterDirection.Output;
            SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_GetFieldFromPID", parms);
            // DBNull converts to an empty string, so a missing PID, an empty one or 0 all return
            // "". Otherwise the name is b_FieldContent + moduleName + PID, so "News" with PID 12
            // gives b_FieldContentNews12. This name uses the returned PID, whereas Delete(typeId,
            // moduleName) uses typeId.
            if (parms[2].Value != null && parms[2].Value.ToString() != "" && parms[2].Value.ToString() != "0")
            {
                return "b_FieldContent" + moduleName + parms[2].Value;
            }
            else
            {
                return "";
            }
        }

        public bool IsExistsFiledTable(long typeID,string moduleName)
        {
            // typeID is a long written straight into the text, while moduleName is bound as a
            // parameter, with null sent as "".
            string sqlStr = "select TypeID from XY_Field where TypeID=" + typeID + " and ModuleName=@ModuleName";
            SqlParameter[] parms = { new SqlParameter("@ModuleName", (object)moduleName ?? "") };
            using (SqlDataReader dr = SqlHelper.ExecuteReader(CommandType.Text, sqlStr, parms))
            {
                // Only the presence of a first row matters, and the using block disposes the
                // reader on both return paths.
                if (dr.Read())
                    return true;
            }
            return false;
        }

        public bool IsExsitsFieldName(long typeID,string moduleName,string fieldName)
        {
            // Same check as IsExistsFiledTable, narrowed by ename; a null fieldName is bound as ""
            // and so matches only rows with an empty ename.
            string sqlStr = "select TypeID from XY_Field where TypeID=" + typeID + " and ModuleName=@ModuleName and ename=@EName";
            SqlParameter[] parms ={
                                      new SqlParameter("@ModuleName", (object)moduleName ?? ""),
                                      new SqlParameter("@EName", (object)fieldName ?? "")
                                  };
            using (SqlDataReader dr = SqlHelper.ExecuteReader(CommandType.Text, sqlStr, parms))
            {
                if (dr.Read())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Used for the literal filter in Delete(typeId, moduleName): null becomes "" and each '
        /// becomes ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }

    #endregion
}
