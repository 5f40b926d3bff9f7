/*
 * Data-access contract for posts: fetch by int id, insert, update and delete by ids.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Post 数据访问接口
    /// </summary>
    public interface IPost
    {
        PostInfo GetItem(int id);
        int Insert(PostInfo info);
        int Update(PostInfo info);
        int Delete(string ids);
    }
}
