/*
 * Reads License.xy from a given physical folder, Base64-decodes the whole text, decrypts it with
 * Triple DES and splits the plain text on '§'. Each public method repeats this pipeline on its own
 * and then reads a different field: index 0 is parsed as a number, index 1 is compared with "1",
 * and index 2 is compared with the request host. Any exception inside the try is turned into a
 * return value rather than passed on. PKV and ASV both come from Security.Instance.PasswordKey, so
 * one configured string supplies the key and the IV.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Security.Cryptography;
using System.IO;
using DRALEVIA.Configuration;

namespace DRALEVIA.Licence
{
    public class LicenceManager
    {
        #region 验证是否存在正式试用授权文件
        /// <returns>
        /// 返回状态 0 未找到 1为空  2授权不符合 3验证正常-1 出现异常
        /// </returns>
        public static int IsLicenceExist(string path)
        {
            try
            {
                // The name is joined to path with "/", so path is expected without a trailing
                // separator.
                if (!File.Exists(path + "/License.xy"))
                {
                    return 0;
                }
                StreamReader s3 = new StreamReader(path + "/License.xy");
                string bString = s3.ReadToEnd();
                if (bString == "")
                {
                    return 1;
                }
                //对关键字进行解密确认可运行的站点
                string PKV = Configuration.Security.Instance.PasswordKey;
                string ASV = Configuration.Security.Instance.PasswordKey;

                TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider();
                ///取得加密的字串
                byte[] Buffer = Convert.FromBase64String(bString);
                //解密程式
                MemoryStream memoryStreamTemp = new MemoryStream(Buffer);
                // The ASCII bytes of PasswordKey serve as both key and IV; if the provider rejects
                // them, the exception lands in the catch and the method returns -1.
                CryptoStream c1 = new CryptoStream(memoryStreamTemp, DES.CreateDecryptor(System.Text.Encoding.ASCII.GetBytes(PKV), System.Text.Encoding.ASCII.GetBytes(ASV)), CryptoStreamMode.Read);
                StreamReader s2 = new StreamReader(c1);
                string LicenceString = s2.ReadToEnd();
                // Fields are read by position. Decrypted text "12§1§example.com" gives words[0]
                // "12", words[1] "1", words[2] "example.com". Fewer than three fields throws
                // IndexOutOfRangeException here, which leads to -1.
                string[] words = LicenceString.Split('§');
                s2.Close();
                s2.Dispose();
                if (words[2].ToString() == HttpContext.Current.Request.Params["HTTP_HOST"].Substring(HttpContext.Current.Request.Params["HTTP_HOST"].IndexOf('.') + 1))
                {
                    return 3;
                }
                else
                {
                    return 2;
                }

            }
            catch
            {
                // This also covers a missing HttpContext, bad Base64 and a wrong key.
                return -1;
            }
        }
        #endregion

        #region 读取授权书复制权限标志
        /// <summary>
        /// 读取授权书复制权限标志
        /// </summary>
        /// <param name="path">物理目录路径</param>
        /// <returns>返回true为含复制权限,返回false为不含复制权限</returns>
        public static bool GetLicenceCoryRigt(string path)
        {
            try
            {
                if (!File.Exists(path + "/License.xy"))
                {
                    return false;
                }
                StreamReader s3 = new StreamReader(path + "/License.xy");
                string bString = s3.ReadToEnd();
                if (bString == "")
                {
                    return false;
                }
                string PKV = Configuration.Security.Instance.PasswordKey;
                string ASV = Configuration.Security.Instance.PasswordKey;

                TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider();
                ///取得加密的字串
                byte[] Buffer = Convert.FromBase64String(bString);
                //解密程式
                MemoryStream memoryStreamTemp = new MemoryStream(Buffer);
                CryptoStream c1 = new CryptoStream(memoryStreamTemp, DES.CreateDecryptor(System.Text.Encoding.ASCII.GetBytes(PKV), System.Text.Encoding.ASCII.GetBytes(ASV)), CryptoStreamMode.Read);
                StreamReader s2 = new StreamReader(c1);
                string LicenceString = s2.ReadToEnd();
                string[] words = LicenceString.Split('§');
                s2.Close();
                s2.Dispose();
                // A missing file, an empty file or a failed decryption all return false here as
                // well, so callers cannot tell those apart from a licence without the flag.
                if(words[1].ToString() == "")
                {
                    return false;
                }
                else 
                {
                    // Only the exact text "1" grants the flag; "0", " 1" or any other value gives
                    // false.
                    if (words[1].ToString() == "1")
                    {
                        return true;
                    }
                    else
                        return false;
                    
                }
              
            }
            catch
            {
                return false;
            }        
 
        }
        #endregion

        #region 读取授权书编号
        /// <summary>
        /// Returns the numeric licence ID from field 0. -2 means no file, -3 an empty file, -4 an
        /// empty ID field, and -1 any exception.
        /// </summary>
        public static int GetLicenceID(string path)
        {
            try
            {
                if (!File.Exists(path + "/License.xy"))
                {
                    return -2;
                }
                StreamReader s3 = new StreamReader(path + "/License.xy");
                string bString = s3.ReadToEnd();
                if (bString == "")
                {
                    return -3;
                }
                string PKV = Configuration.Security.Instance.PasswordKey;
                string ASV = Configuration.Security.Instance.PasswordKey;

                TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider();
                ///取得加密的字串
                byte[] Buffer = Convert.FromBase64String(bString);
                //解密程式
                MemoryStream memoryStreamTemp = new MemoryStream(Buffer);
                CryptoStream c1 = new CryptoStream(memoryStreamTemp, DES.CreateDecryptor(System.Text.Encoding.ASCII.GetBytes(PKV), System.Text.Encoding.ASCII.GetBytes(ASV)), CryptoStreamMode.Read);
                StreamReader s2 = new StreamReader(c1);
                string LicenceString = s2.ReadToEnd();
                string[] words = LicenceString.Split('§');
                s2.Close();
                s2.Dispose();

                if (words[0].ToString() == "")
                {
                    return -4;
                }
                // "12" becomes 12. A non-numeric or out-of-range field makes Convert.ToInt32 throw
                // FormatException or OverflowException, which the catch turns into -1.
                return Convert.ToInt32(words[0].ToString());
            }
            catch
            {
                return -1;
            }

        }
        #endregion
     

    }
}
