/*
 * Data-access contract for fields scoped by a type id and module name. Fields can be added,
 * deleted singly or per type and module, listed, and checked for an existing field table or field
 * name; GetFieldTableName resolves the table name for a type and module.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Field 数据访问接口
    /// </summary>
    public interface IField
    {
        int Insert(FieldInfo info);
        int Delete(long typeId, string moduleName);
        int Delete(long Id);
        DataTable GetDataTable(long typeId, string moduleName);
        string GetFieldTableName(long typeId, string moduleName);
        bool IsExistsFiledTable(long typeID,string moduleName);
        bool IsExsitsFieldName(long typeID,string moduleName,string fieldName);
    }
}
