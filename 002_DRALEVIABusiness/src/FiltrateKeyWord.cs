/*
 * Replaces blocked words in text with their replacement, or with asterisks, reading the word list
 * from the database on every call.
 */
using System.Data;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 过滤词：显示的文字中的过滤词被替换
    /// </summary>
    public class FiltrateKeyWord
    {
        private static readonly IFiltrateKeyWord dal = DataAccess.CreateFiltrateKeyWord();

        /// <summary>
        /// 把文字中的每个过滤词换成它的替换词，没有替换词时换成同样多的 *
        /// </summary>
        public static string LeachKeyWord(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            // Replacements run one after another in row order, so later words also match text made
            // by earlier ones; e.g. word ab with no replacement turns cabd into c**d.
            foreach (DataRow row in dal.GetDataTable().Rows)
            {
                string word = row["FK_Word"].ToString();
                // Empty words are skipped, because string.Replace throws on an empty search
                // string.
                if (word.Length > 0)
                    text = text.Replace(word, row["FK_Replace"] == System.DBNull.Value ? new string('*', word.Length) : row["FK_Replace"].ToString());
            }
            return text;
        }

        /// <summary>
        /// 过滤某会员（编号 userId）发布的文字，规则同上
        /// </summary>
        public static string LeachKeyWord(long userId, string text)
        {
            return LeachKeyWord(text);
        }
    }
}
