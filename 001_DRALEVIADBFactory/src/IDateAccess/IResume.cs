/*
 * Data-access contract for a member's resume and its applications: read, change look and handling
 * state, save, delete by id list and apply to a job.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Resume 数据访问接口
    /// </summary>
    public interface IResume
    {
        ResumeInfo GetItem(long userId);
        DataTable GetDataTable(long id);
        void UpdateLookTyep(long id, int lookType);
        int UpdateType(long id, int state);
        int Update(ResumeInfo info);
        int Deletes(string ids);
        int Insert(long userId, long engageId);
    }
}
