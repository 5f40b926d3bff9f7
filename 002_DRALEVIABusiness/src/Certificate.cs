using System.Data;
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 企业证书（u_Certificate，视图 XYV_Certificate 含审核状态与第一张图片）
    /// </summary>
    public class Certificate
    {
        private static readonly ICertificate dal = DataAccess.CreateCertificate();

        /// <summary>
        /// 添加证书，id 返回新编号；新证书的审核状态按网站设置（见 Leads.SetNewState）
        /// </summary>
        public int Insert(CertificateInfo info, out long id)
        {
            int result = dal.Insert(info, out id);
            if (result > 0)
                Leads.SetNewState(id, "u_Certificate");
            return result;
        }

        /// <summary>
        /// 修改证书（按 CE_ID，只改 U_ID 本人的），返回修改的行数
        /// </summary>
        public int Update(CertificateInfo info)
        {
            return dal.Update(info);
        }

        /// <summary>
        /// 取证书（含审核状态），没有时为 null
        /// </summary>
        public CertificateInfo GetItem(long id)
        {
            return dal.GetItem(id);
        }

        /// <summary>
        /// 删除若干证书（逗号分隔的编号），返回删除的条数
        /// </summary>
        public int Deletes(string ids)
        {
            return dal.Deletes(ids);
        }

        /// <summary>
        /// XYV_Certificate 中满足条件的证书；where、order 含关键字
        /// </summary>
        public DataTable GetDataTable(string where, string order)
        {
            return dal.GetDataTable(where, order);
        }
    }
}
