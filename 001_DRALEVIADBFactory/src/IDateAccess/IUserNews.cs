/*
 * Data-access contract for user news: fetch by int id and update one record.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// UserNews 数据访问接口
    /// </summary>
    public interface IUserNews
    {
        UserNewsInfo GetItem(int id);
        int Update(UserNewsInfo info);
    }
}
