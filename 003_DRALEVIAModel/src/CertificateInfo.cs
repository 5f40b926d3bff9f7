/*
 * Holds one enterprise certificate with its type code, validity dates and public flag, and an
 * audit state that defaults to Wait.
 */
using System;

namespace DRALEVIA.Model
{
    /// <summary>
    /// 企业证书（u_Certificate）：CE_Type 1 资质、2 荣誉、3 认证、4 其他，CE_Isopen 是否在商铺中公开
    /// </summary>
    public class CertificateInfo
    {
        public long CE_ID { get; set; }
        public long U_ID { get; set; }
        public string CE_Name { get; set; } = "";
        /// <summary>发证机构</summary>
        public string CE_Organ { get; set; } = "";
        public int CE_Type { get; set; }
        /// <summary>
        /// The non-nullable dates start at DateTime.MinValue until set; only CE_Addtime can be
        /// null.
        /// </summary>
        public DateTime CE_Begin { get; set; }
        public DateTime CE_Upto { get; set; }
        public bool CE_Isopen { get; set; }
        public DateTime? CE_Addtime { get; set; }
        /// <summary>审核状态（读自视图 XYV_Certificate）</summary>
        public AuditingState AuditingState { get; set; } = AuditingState.Wait;
    }
}
