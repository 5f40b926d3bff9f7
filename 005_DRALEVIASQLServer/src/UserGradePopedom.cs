/*
 * Reads the limits and feature flags of a member grade from u_UserGradePopedom, and counts how
 * many items a member posted in a module within a number of days. GetModuleInfoNum reuses GetItem.
 * GetPostInfoCount picks one of two count queries from the module name and runs it with the same
 * three parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 会员等级权限数据访问类（u_UserGradePopedom）
    /// </summary>
    public class UserGradePopedom : IUserGradePopedom
    {
        /// <summary>
        /// 取等级的权限，没有时为 null
        /// </summary>
        public UserGradePopedomInfo GetItem(int gradeId)
        {
            // One row per grade, keyed by UG_ID; no row gives null.
            DataRow row = MemberRows.First("u_UserGradePopedom", "where UG_ID=" + gradeId);
            if (row == null)
                return null;
            UserGradePopedomInfo info = new UserGradePopedomInfo();
            info.UG_ID = gradeId;
            // The numeric limits are read with MemberRows.Int.
            info.LimitDate = MemberRows.Int(row, "UGP_LimitDate");
            info.InfoNum = MemberRows.Int(row, "UGP_InfoNum");
            info.SeeContactsNum = MemberRows.Int(row, "UGP_SeeContactsNum");
            info.UploadPicNum = MemberRows.Int(row, "UGP_UploadPicNum");
            info.UGP_RefubishNum = MemberRows.Int(row, "UGP_RefubishNum");
            // The UGP_Is columns from here on are copied one to one as booleans into properties of
            // the same name.
            info.UGP_IsMessage = MemberRows.Bool(row, "UGP_IsMessage");
            info.UGP_IsShop = MemberRows.Bool(row, "UGP_IsShop");
            info.UGP_IsPayMent = MemberRows.Bool(row, "UGP_IsPayMent");
            info.UGP_IsSupplyLinkMathod = MemberRows.Bool(row, "UGP_IsSupplyLinkMathod");
            info.UGP_IsBuyLinkMathod = MemberRows.Bool(row, "UGP_IsBuyLinkMathod");
            info.UGP_IsSupplyMachiningLinkMathod = MemberRows.Bool(row, "UGP_IsSupplyMachiningLinkMathod");
            info.UGP_IsBuyMachiningLinkMathod = MemberRows.Bool(row, "UGP_IsBuyMachiningLinkMathod");
            info.UGP_IsBuinessLinkMathod = MemberRows.Bool(row, "UGP_IsBuinessLinkMathod");
            info.UGP_IsSurrogateLinkMathod = MemberRows.Bool(row, "UGP_IsSurrogateLinkMathod");
            info.UGP_IsSupplyServerLinkMathod = MemberRows.Bool(row, "UGP_IsSupplyServerLinkMathod");
            info.UGP_IsBuyServerLinkMathod = MemberRows.Bool(row, "UGP_IsBuyServerLinkMathod");
            info.UGP_IsExhibtionLinkMathod = MemberRows.Bool(row, "UGP_IsExhibtionLinkMathod");
            info.UGP_IsBrandLinkMathod = MemberRows.Bool(row, "UGP_IsBrandLinkMathod");
            info.UGP_IsJobLinkMathod = MemberRows.Bool(row, "UGP_IsJobLinkMathod");
            info.UGP_IsCompanyLinkMathod = MemberRows.Bool(row, "UGP_IsCompanyLinkMathod");
            return info;
        }

        /// <summary>
        /// 等级在一个模块内可发布的条数（各模块相同）
        /// </summary>
        public int GetModuleInfoNum(int gradeId, string moduleName)
        {
            // moduleName is not used, so every module gets the grade's single InfoNum; an unknown
            // grade gives 0.
            UserGradePopedomInfo info = GetItem(gradeId);
            return info == null ? 0 : info.InfoNum;
        }

        /// <summary>
        /// 会员最近 days 天在模块中发布的信息条数：品牌数 u_Barnd，其它模块数供求、招商、服务信息中该模块的条数
        /// </summary>
        public int GetPostInfoCount(string moduleName, long userId, int days)
        {
            string sql;
            // The comparison ignores case, so "Brand" and "BRAND" also take the u_Barnd branch.
            if ("brand".Equals(moduleName, StringComparison.OrdinalIgnoreCase))
            {
                // Brand posts are counted from u_Barnd by Addtime; @ModuleName is still sent but
                // not referenced.
                sql = "select count(*) from u_Barnd where U_ID=@U_ID and Addtime>=@Date";
            }
            else
            {
                // Counts the member's rows for this module across supply, demand, investment and
                // service tables; union all keeps every row, so two rows from different tables
                // that share an ID value are both counted.
                sql = "select count(*) from (" +
                    "select SD_ID as ID from i_Supply where U_ID=@U_ID and ModuleName=@ModuleName and SD_PublishDate>=@Date" +
                    " union all select SD_ID from i_Demand where U_ID=@U_ID and ModuleName=@ModuleName and SD_PublishDate>=@Date" +
                    " union all select IBI_ID from i_InviteBusinessmanInfo where U_ID=@U_ID and ModuleName=@ModuleName and IBI_PublishDate>=@Date" +
                    " union all select S_ID from i_ServiceInfo where U_ID=@U_ID and ModuleName=@ModuleName and S_Addtime>=@Date) t";
            }
            // The cut-off is now minus days, so days 30 counts rows dated within the last 30 days
            // and days 0 counts only rows dated from this moment on.
            DataTable dt = SqlHelper.ExecuteTable(CommandType.Text, sql,
                new SqlParameter("@U_ID", userId),
                new SqlParameter("@ModuleName", moduleName ?? ""),
                new SqlParameter("@Date", DateTime.Now.AddDays(-days)));
            // count(*) always returns exactly one row, so Rows[0][0] exists even when nothing
            // matched; the value is then 0.
            return Convert.ToInt32(dt.Rows[0][0]);
        }
    }
}
