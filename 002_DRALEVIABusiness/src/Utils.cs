using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net.Configuration;
using System.Net.Mail;
using System.Text;
using System.Web;
using DRALEVIA.Core.Data;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 通用查询（条件不带 where、排序不带 order by 关键字）与发送邮件
    /// </summary>
    public static class Utils
    {
        private static string Where(string where)
        {
            return string.IsNullOrWhiteSpace(where) ? "" : " where " + where;
        }

        /// <summary>
        /// 记录数：select count(key) from table [where 条件]
        /// </summary>
        public static int GetTotalRecotd(string table, string key, string where)
        {
            return Convert.ToInt32(SqlHelper.ExecuteTable("select count(" + key + ") from " + table + Where(where)).Rows[0][0]);
        }

        /// <summary>
        /// 第pageIndex页（从1开始）的记录，按 order（如 "AC_ID desc"）排序，key 保证分页顺序唯一；totalRecord 为总记录数
        /// </summary>
        public static DataTable GetPaginationData(string table, string key, string columns, string order, string where, int pageSize, int pageIndex, out int totalRecord)
        {
            totalRecord = GetTotalRecotd(table, key, where);
            return DRALEVIA.Core.Function.GetPages(pageSize, pageIndex, Where(where), " order by " + order, table, columns, key);
        }

        /// <summary>
        /// 第pageIndex页（从1开始）的记录，按 orderColumn 升序或降序
        /// </summary>
        public static DataTable GetPaginationData(string table, string columns, string orderColumn, OrderType orderType, string where, int pageSize, int pageIndex)
        {
            return DRALEVIA.Core.Function.GetPages(pageSize, pageIndex, Where(where), " order by " + orderColumn + (orderType == OrderType.ASC ? " asc" : " desc"), table, columns, orderColumn);
        }

        /// <summary>
        /// select [top n] columns from table [where 条件] order by ...；top 为0时取全部
        /// </summary>
        public static DataTable ExecuteTable(string table, string columns, string where, string order, int top)
        {
            return SqlHelper.ExecuteTable("select " + (top > 0 ? "top " + top + " " : "") + columns + " from " + table + Where(where) + " order by " + order);
        }

        /// <summary>
        /// 属于资讯类别 ntId 的条件（资讯的 NT_ID 列为逗号分隔的类别编号）
        /// </summary>
        public static string GetNewsChannelQueryWhere(int ntId)
        {
            return "NT_ID='" + ntId + "' or NT_ID like '" + ntId + ",%' or NT_ID like '%," + ntId + ",%' or NT_ID like '%," + ntId + "'";
        }

        /// <summary>
        /// 发送HTML邮件（Web.config 的 system.net/mailSettings/smtp）；成功返回true
        /// </summary>
        public static bool SendMail(string to, string subject, string body)
        {
            try
            {
                SmtpSection section = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                using (SmtpClient client = new SmtpClient())
                using (MailMessage message = new MailMessage())
                {
                    // Mono 的 SmtpClient 只读取网络设置，投递目录（可相对站点根目录）在此设置
                    if (section != null && section.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
                    {
                        client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                        client.PickupDirectoryLocation = Path.Combine(HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory, section.SpecifiedPickupDirectory.PickupDirectoryLocation);
                        Directory.CreateDirectory(client.PickupDirectoryLocation);
                    }
                    if (section != null && !string.IsNullOrEmpty(section.From))
                        message.From = new MailAddress(section.From);
                    message.To.Add(to);
                    message.Subject = subject;
                    message.Body = body;
                    message.IsBodyHtml = true;
                    message.BodyEncoding = Encoding.UTF8;
                    message.SubjectEncoding = Encoding.UTF8;
                    client.Send(message);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
