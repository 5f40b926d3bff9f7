/*
 * Data-access contract for labels: fetch by name and Save for one LabelInfo.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Label 数据访问接口
    /// </summary>
    public interface ILabel
    {
        LabelInfo GetItem(string name);
        int Save(LabelInfo info);
    }
}
