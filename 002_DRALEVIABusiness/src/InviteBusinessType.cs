/*
 * Manages the tree of investment categories, in which IT_ParentID 0 marks a top category. Each
 * call goes straight to the data access layer; only GetInviteBusinessTypeName adds logic, turning
 * a missing category into an empty name.
 */
using System.Data;
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 招商类别（i_InviteBusinessType）：树形，IT_ParentID 为 0 的是顶级类别
    /// </summary>
    public class InviteBusinessType
    {
        private static readonly IInviteBusinessType dal = DataAccess.CreateInviteBusinessType();

        /// <summary>
        /// 添加类别：同一模块同一上级下已有同名类别时返回 -1
        /// </summary>
        public int Insert(InviteBusinessTypeInfo info)
        {
            return dal.Insert(info);
        }

        /// <summary>
        /// 修改类别（按 IT_ID）
        /// </summary>
        public int Update(InviteBusinessTypeInfo info)
        {
            return dal.Update(info);
        }

        /// <summary>
        /// 取类别，没有时为 null
        /// </summary>
        public InviteBusinessTypeInfo GetItem(long id)
        {
            return dal.GetItem(id);
        }

        /// <summary>
        /// 类别名称，没有时为空串
        /// </summary>
        public string GetInviteBusinessTypeName(long id)
        {
            InviteBusinessTypeInfo info = dal.GetItem(id);
            // Returning an empty string lets pages print the name directly; e.g. an unknown id
            // such as 99 gives an empty string.
            return info == null ? "" : info.IT_Name;
        }

        public int Delete(string ids)
        {
            return dal.Delete(ids);
        }

        /// <summary>
        /// 若干类别（逗号分隔）的下级类别数
        /// </summary>
        public int IsHaveSonType(string ids)
        {
            // Gives a count of child categories across all the listed ids; any value above 0 means
            // at least one of them has children.
            return dal.IsHaveSonType(ids);
        }

        /// <summary>
        /// 满足条件的类别；where、order 含关键字（如 " where IT_ID=1"）
        /// </summary>
        public DataTable GetDataTable(string where, string order)
        {
            return dal.GetDataTable(where, order);
        }
    }
}
