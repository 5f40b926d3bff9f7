namespace DRALEVIA.Model
{
    /// <summary>
    /// 审核状态。页面的不同版本用了不同的名字，同值的名字是同一状态：
    /// 通过 = 1（pl_Auditing.A_IsAudited = 1，视图列 AuditingState = 1），
    /// 未通过 = 0，等待审核 = 2（pl_Auditing.A_IsAudited 为 NULL）。
    /// </summary>
    public enum AuditingState
    {
        /// <summary>未通过审核</summary>
        NoPass = 0,
        /// <summary>通过审核</summary>
        Pass = 1,
        Y = Pass,
        Passed = Pass,
        已审 = Pass,
        已通过 = Pass,
        /// <summary>无须审核，即直接通过</summary>
        无须审核 = Pass,
        /// <summary>等待审核</summary>
        Wait = 2,
        None = Wait,
        NotAudited = Wait,
        UNAUDITING = Wait,
        Auditing = Wait,
        AuditingState0 = Wait,
        审核中 = Wait
    }
}
