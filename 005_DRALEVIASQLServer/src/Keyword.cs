/*
 * Stores bid keywords and keeps their names unique: Insert and Update each run a count query for
 * the name before writing. Inserting a name that already exists may instead raise its KI_SearchNum
 * counter, with KI_Sign deciding which path applies. GetEstate counts the bidding batches that
 * reference a keyword, and GetItem reads one row back.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 竞价关键字数据访问类（k_KeywordInfo）
    /// </summary>
    public class Keyword : IKeyword
    {
        public int Insert(KeywordInfo info)
        {
            SqlParameter name = new SqlParameter("@KI_Name", info.KI_Name);
            // When the name exists, no row is inserted and -1 is returned. If KI_Sign is false,
            // the existing row's KI_SearchNum is raised by one first, so 4 becomes 5.
            if (BrandType.Count("select count(*) from k_KeywordInfo where KI_Name=@KI_Name", name) > 0)
            {
                if (!info.KI_Sign)
                    SqlHelper.ExecuteNonQuery(CommandType.Text, "update k_KeywordInfo set KI_SearchNum=KI_SearchNum+1 where KI_Name=@KI_Name",
                        new SqlParameter("@KI_Name", info.KI_Name));
                return -1;
            }
            // A new row with KI_Sign true starts at KI_SearchNum 0, and one with KI_Sign false
            // starts at 1.
            return SqlHelper.ExecuteNonQuery(CommandType.Text,
                "insert into k_KeywordInfo (KI_Name, KI_Sign, KI_SearchNum) values (@KI_Name, @KI_Sign, @KI_SearchNum)",
                new SqlParameter("@KI_Name", info.KI_Name), new SqlParameter("@KI_Sign", info.KI_Sign),
                new SqlParameter("@KI_SearchNum", info.KI_Sign ? 0 : 1));
        }

        public int Update(KeywordInfo info)
        {
            // The KI_ID<>@KI_ID term leaves out the row itself, so saving a keyword under its own
            // name passes; only a clash with another row returns -1.
            if (BrandType.Count("select count(*) from k_KeywordInfo where KI_Name=@KI_Name and KI_ID<>@KI_ID",
                    new SqlParameter("@KI_Name", info.KI_Name), new SqlParameter("@KI_ID", info.KI_ID)) > 0)
                return -1;
            return SqlHelper.ExecuteNonQuery(CommandType.Text, "update k_KeywordInfo set KI_Name=@KI_Name where KI_ID=@KI_ID",
                new SqlParameter("@KI_Name", info.KI_Name), new SqlParameter("@KI_ID", info.KI_ID));
        }

        public int Delete(string ids)
        {
            return MemberRows.Delete("k_KeywordInfo", "where KI_ID in (" + MemberRows.IdList(ids) + ")");
        }

        public int GetEstate(int id)
        {
            // A result above zero means rows in k_KeywordTimes still point at this keyword.
            return BrandType.Count("select count(*) from k_KeywordTimes where KI_ID=" + id);
        }

        public KeywordInfo GetItem(int id)
        {
            // Only KI_Name and KI_Sign are copied from the row; KI_SearchNum is not read.
            DataRow row = MemberRows.First("k_KeywordInfo", "where KI_ID=" + id);
            if (row == null)
                return null;
            KeywordInfo info = new KeywordInfo();
            info.KI_ID = id;
            info.KI_Name = MemberRows.Str(row, "KI_Name");
            info.KI_Sign = MemberRows.Bool(row, "KI_Sign");
            return info;
        }
    }
}
