/*
 * Builds the text of a SQL WHERE clause for a label's list query from a label kind and five filter
 * values passed as strings. GetCondition picks a branch by the exact label name and starts from
 * that kind's fixed base predicate. It then appends " and ..." filters only for the inputs that
 * are set. Numeric inputs go through SqlNumber, which turns anything that is not a whole number
 * into 0, so each appended value is an integer literal. The news type filter instead doubles
 * single quotes in the type text. The class holds no state, and the result is returned to the
 * caller for use in a query.
 */
using System;

using System.Data;
using System.Globalization;
using DRALEVIA.Business;
using System.Web;
using DRALEVIA.Core;

namespace DRALEVIA.Label
{
    /// <summary>
    /// 生成条件模块
    /// </summary>
    internal class ConditionManager
    {
        /// <summary>
        /// 根据标签类型得到相应执行查询所需要的条件
        /// </summary>
        /// <param name="labelFlag">标签类型</param>
        /// <param name="typeId">类别ID</param>
        /// <param name="clickNumber">点击数</param>
        /// <param name="commendFlag">是否推荐</param>
        /// <param name="isShowSmallImage">是否显示小图</param>
        /// <param name="infotype">信息类型</param>
        /// <returns></returns>
        public static string GetCondition(string labelFlag, string typeId, string clickNumber, string commendFlag, string isShowSmallImage, string infotype)
        {
            // Starts empty, so an unmatched label, or a branch whose only filter is skipped,
            // returns "" and the caller gets no WHERE clause.
            string condition = "";

            // Matching is exact and case-sensitive, so "supplylist" falls to default; names mix
            // casing (hotspotNewsList vs NewsList) and must be passed exactly as written.
            switch (labelFlag)
            {
                case "SupplyList":
                    // The current local time is joined as text in the current culture's default
                    // format, so the SD_EndDate comparison relies on the database reading that
                    // format. Example: clickNumber "50", typeId "3", commendFlag "",
                    // isShowSmallImage "1", infotype "0" yields this base plus " and SD_ClickNum
                    // >=50 and PT_ID=3 and At_ID is not null ".
                    condition = " where A_IsAudited = 1 and SD_IsSupply = 1 and SD_EndDate > '" + System.DateTime.Now + "' ";
                    // Empty means no filter; a null value is not equal to "", so it still adds the
                    // filter, and SqlNumber turns null into 0.
                    if (clickNumber != "")
                        condition = condition + " and SD_ClickNum >=" + SqlNumber(clickNumber);
                    if (typeId != "")
                        condition = condition + " and PT_ID=" + SqlNumber(typeId);
                    if (commendFlag != "")
                        condition = condition + " and SD_Vouch=" + SqlNumber(commendFlag);
                    // Only "1" and "0" matter: "1" keeps rows with an image id, "0" keeps rows
                    // without one, and any other value adds nothing.
                    if (isShowSmallImage == "1")
                        condition += " and At_ID is not null ";
                    if (isShowSmallImage == "0")
                        condition += " and At_ID is null ";
                    // An empty infotype is not "0", so it adds SD_Flag=0; pass "0" to skip the
                    // flag filter.
                    if (infotype != "0")
                        condition = condition + " and SD_Flag=" + SqlNumber(infotype);
                    break;
                case "DemandList":
                    // Built the same way as SupplyList, but the type filter below uses MT_ID
                    // instead of PT_ID.
                    condition = " where A_IsAudited = 1 and SD_IsSupply = 1 and SD_EndDate > '" + System.DateTime.Now + "' ";
                    if (clickNumber != "")
                        condition = condition + " and SD_ClickNum >=" + SqlNumber(clickNumber);
                    if (typeId != "")
                        condition = condition + " and MT_ID=" + SqlNumber(typeId);
                    if (commendFlag != "")
                        condition = condition + " and SD_Vouch=" + SqlNumber(commendFlag);
                    if (isShowSmallImage == "1")
                        condition += " and At_ID is not null ";
                    if (isShowSmallImage == "0")
                        condition += " and At_ID is null ";
                    if (infotype != "0")
                        condition = condition + " and SD_Flag=" + SqlNumber(infotype);
                    break;
                case "BusinessList":
                    // Investment rows use the IBI_ column prefix, and infotype maps to IBI_Sign
                    // rather than a flag column.
                    condition = " where  A_IsAudited = 1 and IBI_Pause = 1 and IBI_EndTime > '" + System.DateTime.Now + "' ";
                    if (clickNumber != "")
                        condition = condition + " and IBI_ClickNum >=" + SqlNumber(clickNumber);
                    if (typeId != "")
                        condition = condition + " and IT_ID=" + SqlNumber(typeId);
                    if (commendFlag != "")
                        condition = condition + " and IBI_Vouch=" + SqlNumber(commendFlag);
                    if (isShowSmallImage == "1")
                        condition += " and At_ID is not null ";
                    if (isShowSmallImage == "0")
                        condition += " and At_ID is null ";
                    if (infotype != "0")
                        condition = condition + " and IBI_Sign=" + SqlNumber(infotype);
                    break;
                case "SurrogateList":
                    condition = " where  A_IsAudited = 1 and S_Pause = 1 and S_EndTime > '" + System.DateTime.Now + "' ";
                    if (clickNumber != "")
                        condition = condition + " and S_ClickNum >=" + SqlNumber(clickNumber);
                    if (typeId != "")
                        condition = condition + " and ST_ID=" + SqlNumber(typeId);
                    if (commendFlag != "")
                        condition = condition + " and S_Vouch=" + SqlNumber(commendFlag);
                    if (isShowSmallImage == "1")
                        condition += " and At_ID is not null ";
                    if (isShowSmallImage == "0")
                        condition += " and At_ID is null ";
                    if (infotype != "0")
                        condition = condition + " and S_Flag=" + SqlNumber(infotype);
                    break;
                case "ShowList":
                    // This branch has no infotype filter, so that argument is ignored for this
                    // label.
                    condition = " where  A_IsAudited = 1 and SHI_Pause = 1 and SHI_InfoEndTime > '" + System.DateTime.Now + "' ";
                    if (clickNumber != "")
                        condition = condition + " and SHI_ClickNum >=" + SqlNumber(clickNumber);
                    if (typeId != "")
                        condition = condition + " and SHT_ID=" + SqlNumber(typeId);
                    if (commendFlag != "")
                        condition = condition + " and SHI_IsCommend=" + SqlNumber(commendFlag);
                    if (isShowSmallImage == "1")
                        condition += " and At_ID is not null ";
                    if (isShowSmallImage == "0")
                        condition += " and At_ID is null ";
                    break;
                case "BrandList":
                    // Brand and corporation lists have no end-date check, only audit and, for
                    // corporations, U_Puach conditions.
                    condition = " where A_IsAudited = 1";
                    if (clickNumber != "")
                        condition = condition + " and b_ClickNum >=" + SqlNumber(clickNumber);
                    if (typeId != "")
                        condition = condition + " and PT_ID=" + SqlNumber(typeId);
                    if (commendFlag != "")
                        condition = condition + " and B_Vouch=" + SqlNumber(commendFlag);
                    if (isShowSmallImage == "1")
                        condition += " and At_ID is not null ";
                    if (isShowSmallImage == "0")
                        condition += " and At_ID is null ";
                    break;
                case "CorporationList":
                    condition = " where  A_IsAudited = 1 and U_Puach=1";
                    if (clickNumber != "")
                        condition = condition + " and U_ClickNum >=" + SqlNumber(clickNumber);
                    if (typeId != "")
                        condition = condition + " and UT_ID=" + SqlNumber(typeId);
                    if (commendFlag != "")
                        condition = condition + " and U_Vouch=" + SqlNumber(commendFlag);
                    if (isShowSmallImage == "1")
                        condition += " and At_ID is not null ";
                    if (isShowSmallImage == "0")
                        condition += " and At_ID is null ";
                    break;
                case "NewsList":
                    // News uses its own audit column and NS_Count as the click threshold.
                    condition = " where NS_IsAuditing = 1";
                    if (clickNumber != "")
                        condition = condition + " and NS_Count >=" + SqlNumber(clickNumber);
                    if (commendFlag != "")
                        condition = condition + " and NS_IsCommand=" + SqlNumber(commendFlag);
                    if (typeId != "")
                    {
                        // Each single quote is doubled so the raw type text stays inside the
                        // quoted literals below, because this value does not go through SqlNumber.
                        // A null typeId passes the check above and makes Replace throw.
                        string safeTypeId = typeId.Replace("'", "''");
                        // nt_id holds comma-separated type ids, and the four tests match the id
                        // alone, first, middle or last. With typeId "7", the values "7", "7,12",
                        // "3,7,12" and "3,7" all match. "17,3" does not match, because "7,%" must
                        // start the text and "%,7,%" needs a comma before the 7.
                        condition = condition + " and (nt_id='" + safeTypeId + "' or  PATINDEX ('" + safeTypeId + ",%',nt_id) >0 or  PATINDEX('%," + safeTypeId + ",%',nt_id) >0 or  PATINDEX('%," + safeTypeId + "',nt_id) >0)";
                    }
                    if (isShowSmallImage == "1")
                        condition += " and At_Id is not null ";
                    if (isShowSmallImage == "0")
                        condition += " and At_Id is null ";
                    break;
                case "EngageList":
                    // Engage lists take no image or infotype filters; typeId filters on P_ID, the
                    // same column PostType uses.
                    condition = " where  A_IsAudited = 1 and EI_Puach = 1";
                    if (clickNumber != "")
                        condition = condition + " and EI_ClickNum >=" + SqlNumber(clickNumber);
                    if (typeId != "")
                        condition = condition + " and P_ID=" + SqlNumber(typeId);
                    if (commendFlag != "")
                        condition = condition + " and EI_Vouch=" + SqlNumber(commendFlag);
                    break;
                case "FriendLink":
                    condition = " where  FL_Auditing = 1 and FL_Flag = 1";
                    // Here clickNumber filters the link type by equality, not by a click count.
                    if (clickNumber != "")
                        condition = condition + " and FL_Type=" + SqlNumber(clickNumber);
                    break;
                case "CompanyType":
                    // An empty typeId becomes "0" before branching, so the clause always has a
                    // value; SqlNumber would also give 0.
                    if (typeId == "")
                        typeId = "0";
                    // infotype "0" selects the type row by its own id. Any other value selects
                    // rows whose parent id equals typeId, e.g. typeId "5" with infotype "1" gives
                    // " where UT_PID=5".
                    if (infotype == "0")
                        condition = " where UT_ID=" + SqlNumber(typeId);
                    else
                        condition = " where UT_PID=" + SqlNumber(typeId);
                    break;
                case "ProductType":
                    if (typeId == "")
                        typeId = "0";
                    if (infotype == "0")
                        condition = " where PT_ID=" + SqlNumber(typeId);
                    else
                        condition = " where PT_ParentID=" + SqlNumber(typeId);
                    break;
                case "MachiningType":
                    if (typeId == "")
                        typeId = "0";
                    if (infotype == "0")
                        condition = " where MT_ID=" + SqlNumber(typeId);
                    else
                        condition = " where MT_ParentID=" + SqlNumber(typeId);
                    break;
                case "InvestmentType":
                    if (typeId == "")
                        typeId = "0";
                    if (infotype == "0")
                        condition = " where IT_ID=" + SqlNumber(typeId);
                    else
                        condition = " where IT_ParentID=" + SqlNumber(typeId);
                    break;
                case "ServiceType":
                    if (typeId == "")
                        typeId = "0";
                    if (infotype == "0")
                        condition = " where ST_ID=" + SqlNumber(typeId);
                    else
                        condition = " where ST_ParentID=" + SqlNumber(typeId);
                    break;
                case "ExhibitionType":
                    if (typeId == "")
                        typeId = "0";
                    if (infotype == "0")
                        condition = " where SHT_ID=" + SqlNumber(typeId);
                    else
                        condition = " where SHT_ParentID=" + SqlNumber(typeId);
                    break;
                case "PostType":
                    if (typeId == "")
                        typeId = "0";
                    if (infotype == "0")
                        condition = " where P_ID=" + SqlNumber(typeId);
                    else
                        condition = " where P_ParentID=" + SqlNumber(typeId);
                    break;
                case "Province":
                    // There is no default for an empty typeId here, but SqlNumber maps "" to 0,
                    // giving " where ID=0".
                    if (infotype == "0")
                        condition = " where ID=" + SqlNumber(typeId);
                    else
                    {
                        int tempTypeId = MyConvert.GetInt32(typeId);
                        // The text returned by GetSubIds is inserted into the IN list as it is,
                        // without going through SqlNumber.
                        condition = " where ID in(" + new Area().GetSubIds(tempTypeId) + ")";
                    }
                    break;
                case "NewsType":
                    if (typeId == "")
                        typeId = "0";
                    if (infotype == "0")
                        condition = " where NT_ID=" + SqlNumber(typeId);
                    else
                        condition = " where NT_PID=" + SqlNumber(typeId);
                    break;
                case "hotspotNewsList":
                    // Hot news adds no audit check, unlike the other news lists.
                    condition = " where NS_IsHot=1 ";
                    if (typeId != "")
                        condition = condition + " and  NT_ID=" + SqlNumber(typeId);
                    if (isShowSmallImage == "1")
                        condition += " and At_Id is not null ";
                    if (isShowSmallImage == "0")
                        condition += " and At_ID is null ";
                    break;
                case "indexNewsList":
                    // isShowSmallImage is used as the news type id here; if it is empty, the
                    // condition stays "".
                    if (isShowSmallImage != "")
                        condition = " where NS_IsAuditing = 1 and NS_IsTop=1 and NT_ID=" + SqlNumber(isShowSmallImage);
                    break;
                case "anomulyNewsList":
                    // Without commendFlag this label returns "" rather than a partial clause.
                    if (commendFlag != "")
                        condition = " where NS_IsAnomaly=1 and AI_IsCommend = " + SqlNumber(commendFlag);
                    break;
                case "commendNewsList":
                    condition = " where NS_IsAuditing = 1 and NS_IsCommand=1 ";
                    if (typeId != "")
                        condition = condition + " and NT_ID=" + SqlNumber(typeId);
                    if (isShowSmallImage == "1")
                        condition += " and At_Id is not null ";
                    if (isShowSmallImage == "0")
                        condition += " and At_ID is null ";
                    break;
                case "correlationNewsList":
                    condition = " where NS_IsAuditing = 1 ";
                    if (typeId != "")
                        condition = condition + " and NT_ID=" + SqlNumber(typeId);
                    if (isShowSmallImage == "1")
                        condition += " and At_Id is not null ";
                    if (isShowSmallImage == "0")
                        condition += " and At_ID is null ";
                    break;
                case "advertisingList":
                    // The AP_ID filter is always added; an empty or non-numeric typeId yields
                    // AP_ID=0.
                    condition = " where AD_Isuse=1 and AP_ID=" + SqlNumber(typeId);
                    break;
                case "TopicList":
                    // "1=1" lets every optional filter start with " and"; with no filters set, the
                    // clause matches all rows.
                    condition = " where 1=1 ";
                    if (clickNumber != "")
                        condition = condition + " and ShowNum >=" + SqlNumber(clickNumber);
                    if (typeId != "")
                        condition = condition + " and TCID=" + SqlNumber(typeId);
                    if (commendFlag != "")
                        condition = condition + " and Commend=" + SqlNumber(commendFlag);
                    // Here isShowSmallImage is read as a Flag value, and any non-empty text adds
                    // the filter.
                    if (isShowSmallImage != "")
                        condition = condition + " and Flag = " + SqlNumber(isShowSmallImage) + " ";
                    break;

                // Unknown labels leave condition as "".
                default: break;
            }
            return condition;
        }

        /// <summary>
        /// Turns the input into a whole-number literal, so only digits and an optional minus sign
        /// reach the SQL text.
        /// </summary>
        private static string SqlNumber(string value)
        {
            long number;
            // NumberStyles.Integer allows surrounding white space and a leading sign, read with
            // the invariant culture: " 42 " gives "42" and "-5" gives "-5".
            if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                return number.ToString(CultureInfo.InvariantCulture);
            // Empty, null, non-numeric ("12abc") or out-of-range values all become "0", so callers
            // cannot tell a real 0 from bad input.
            return "0";
        }
    }
}
