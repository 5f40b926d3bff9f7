/*
 * Reads and writes a company member's profile. Writes go through the stored procedures
 * XYP_InsertUserInfo and XYP_UpdateUserInfo, and reads come from the view xyv_userinfo. Insert and
 * Update share one parameter list built by Parameters, so both procedures get the same named
 * values. Update appends the account email as one more parameter. GetItem maps a view row column
 * by column and then attaches the account record loaded through UserReg.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 企业会员资料数据访问类（u_userinfo，读自视图 xyv_userinfo）
    /// </summary>
    public class UserInfo : IUserInfo
    {
        /// <summary>
        /// Returns whatever SqlHelper.ExecuteNonQuery reports for the procedure; no value is
        /// checked here before the call.
        /// </summary>
        public int Insert(DRALEVIA.Model.UserInfo info)
        {
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertUserInfo", Parameters(info).ToArray());
        }

        /// <summary>
        /// 更新资料，帐号（RegInfo）的邮箱一并更新
        /// </summary>
        public int Update(DRALEVIA.Model.UserInfo info)
        {
            // Parameters returns a List rather than an array so that this method can append
            // @U_Email before converting it.
            List<SqlParameter> parms = Parameters(info);
            // The email comes from the attached account, so changing RegInfo.Email and calling
            // Update writes both. A missing RegInfo or a null email sends an empty string.
            parms.Add(new SqlParameter("@U_Email", info.RegInfo == null ? "" : info.RegInfo.Email ?? ""));
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateUserInfo", parms.ToArray());
        }

        /// <summary>
        /// 取企业会员资料及其帐号，没有资料时为 null
        /// </summary>
        public DRALEVIA.Model.UserInfo GetItem(long userId)
        {
            // Only the first matching row of the view is used; no row gives null before any field
            // is read.
            DataRow row = MemberRows.First("xyv_userinfo", "where U_ID=" + userId);
            if (row == null)
                return null;
            DRALEVIA.Model.UserInfo info = new DRALEVIA.Model.UserInfo();
            info.UserId = userId;
            info.Name = MemberRows.Str(row, "UI_Name");
            info.LinkMan = MemberRows.Str(row, "UI_LinkMan");
            info.Sex = MemberRows.Bool(row, "UI_Sex");
            info.Section = MemberRows.Str(row, "UI_Section");
            info.Post = MemberRows.Str(row, "UI_Post");
            info.Telephone = MemberRows.Str(row, "UI_Telephone");
            info.Fax = MemberRows.Str(row, "UI_Fax");
            // The column and the matching parameter in Parameters are both spelled UI_Mobil, so a
            // rename must change both places.
            info.Mobile = MemberRows.Str(row, "UI_Mobil");
            info.IM = MemberRows.Str(row, "UI_IM");
            info.Address = MemberRows.Str(row, "UI_Address");
            info.Postcode = MemberRows.Str(row, "UI_Postcode");
            info.HomePage = MemberRows.Str(row, "UI_HomePage");
            info.Character = MemberRows.Str(row, "UI_Character");
            info.License = MemberRows.Str(row, "UI_License");
            info.Synopsis = MemberRows.Str(row, "UI_Synopsis");
            info.AreaId = MemberRows.Int(row, "Area_ID");
            info.RegAreaId = MemberRows.Int(row, "UI_RegAreaID");
            info.UserTypeId = MemberRows.Long(row, "UT_ID");
            info.TradeIds = MemberRows.Str(row, "UI_TradeIds");
            info.SupplyOrBuy = MemberRows.Int(row, "UI_SupplyOrBuy");
            info.Mode = MemberRows.Str(row, "UI_Mode");
            // RegisteredCapital is read without a helper. A NULL column becomes 0, and any other
            // value goes through Convert.ToDecimal.
            info.RegisteredCapital = row["UI_RegisteredCapital"] == DBNull.Value ? 0 : Convert.ToDecimal(row["UI_RegisteredCapital"]);
            info.MoneyType = MemberRows.Str(row, "UI_MoneyType");
            info.RegYear = MemberRows.Int(row, "UI_RegYear");
            info.BusinessAddress = MemberRows.Str(row, "UI_BusinessAddress");
            info.EmployeeTotal = MemberRows.Str(row, "UI_EmployeeTotal");
            info.SupplyPro = MemberRows.Str(row, "UI_SupplyPro");
            info.BuyPro = MemberRows.Str(row, "UI_BuyPro");
            info.MainProduct = MemberRows.Str(row, "UI_MainProduct");
            info.UserGradeId = MemberRows.Int(row, "UG_ID");
            // RegInfo is never null after GetItem: when UserReg finds no account, an empty
            // UserRegInfo is attached, so callers can read RegInfo.Email without a check.
            info.RegInfo = new UserReg().GetItem(userId) ?? new UserRegInfo();
            return info;
        }

        /// <summary>
        /// xyv_userinfo 中该会员的行
        /// </summary>
        public DataTable GetDataTable(long userId)
        {
            // Returns the raw view rows with no ordering, for callers that read columns directly
            // instead of going through GetItem.
            return MemberRows.Select("xyv_userinfo", "where U_ID=" + userId, "");
        }

        /// <summary>
        /// Builds the parameters shared by the insert and update procedures. Every string field is
        /// replaced by an empty string when null, so text never goes in as DBNull. Numeric and bool
        /// fields are passed as they are. Names must match those declared by both procedures.
        /// </summary>
        private static List<SqlParameter> Parameters(DRALEVIA.Model.UserInfo info)
        {
            return new List<SqlParameter> {
                new SqlParameter("@U_ID", info.UserId),
                new SqlParameter("@UI_Name", info.Name ?? ""),
                new SqlParameter("@UI_LinkMan", info.LinkMan ?? ""),
                new SqlParameter("@UI_Sex", info.Sex),
                new SqlParameter("@UI_Section", info.Section ?? ""),
                new SqlParameter("@UI_Post", info.Post ?? ""),
                new SqlParameter("@UI_Telephone", info.Telephone ?? ""),
                new SqlParameter("@UI_Fax", info.Fax ?? ""),
                new SqlParameter("@UI_Mobil", info.Mobile ?? ""),
                new SqlParameter("@UI_IM", info.IM ?? ""),
                new SqlParameter("@UI_Address", info.Address ?? ""),
                new SqlParameter("@UI_Postcode", info.Postcode ?? ""),
                new SqlParameter("@UI_HomePage", info.HomePage ?? ""),
                new SqlParameter("@UI_Character", info.Character ?? ""),
                new SqlParameter("@UI_License", info.License ?? ""),
                new SqlParameter("@UI_Synopsis", info.Synopsis ?? ""),
                new SqlParameter("@Area_ID", info.AreaId),
                new SqlParameter("@UI_RegAreaID", info.RegAreaId),
                new SqlParameter("@UT_ID", info.UserTypeId),
                new SqlParameter("@UI_TradeIds", info.TradeIds ?? ""),
                new SqlParameter("@UI_SupplyOrBuy", info.SupplyOrBuy),
                new SqlParameter("@UI_Mode", info.Mode ?? ""),
                new SqlParameter("@UI_RegisteredCapital", info.RegisteredCapital),
                new SqlParameter("@UI_MoneyType", info.MoneyType ?? ""),
                new SqlParameter("@UI_RegYear", info.RegYear),
                new SqlParameter("@UI_BusinessAddress", info.BusinessAddress ?? ""),
                new SqlParameter("@UI_EmployeeTotal", info.EmployeeTotal ?? ""),
                new SqlParameter("@UI_SupplyPro", info.SupplyPro ?? ""),
                new SqlParameter("@UI_BuyPro", info.BuyPro ?? ""),
                new SqlParameter("@UI_MainProduct", info.MainProduct ?? "")
            };
        }
    }
}
