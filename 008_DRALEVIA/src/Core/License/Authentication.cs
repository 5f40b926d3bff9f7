/*
 * Looks for a license file in the web site's root folder, mapped through the current request, and
 * reads it after first checking a Cache instance under a fixed key. Because the path field is set
 * while the object is being built, an Authentication can only be created during a request.
 * XYLicenseException carries the error text raised when the file is missing or empty.
 * XYLicenseInfo holds the license fields.
 */
using System;
using DRALEVIA.Configuration;
using System.Web;
using System.Web.Caching;
using System.IO;
namespace DRALEVIA.Core.License
{
    public class Authentication
    {
        /// <summary>
        /// HttpContext.Current must be non-null when this initializer runs; the file name is
        /// appended straight onto the mapped root path.
        /// </summary>
        private string licFilePath = HttpContext.Current.Server.MapPath("/") + "dalvimex.lic";
        private Cache cache = new Cache();
        private string cacheKey = "dalvimex_license";

        public Authentication()
        {
            CacheDependency c = new CacheDependency(licFilePath);
        }

        private XYLicenseInfo GetBody()
        {
            // The cache is read before anything touches the disk, so a stored XYLicenseInfo is
            // returned without opening the file.
            if (cache[cacheKey] != null)
            {
                return (XYLicenseInfo)cache[cacheKey];
            }
            // Checking existence first means a missing file surfaces as XYLicenseException rather
            // than a FileNotFoundException from the StreamReader.
            if (!IsExists())
            {
                throw new XYLicenseException("授权证书不存在，请确认证书位于站点根目录下！");
            }
            StreamReader s = new StreamReader(licFilePath);
            string bString = s.ReadToEnd();
            // Only a completely empty file hits this branch; any other text continues past it.
            if (bString == "")
            {
                throw new XYLicenseException("非法授权文件！");
            }
            return null;
        }

        private bool IsExists()
        {
            if (File.Exists(licFilePath))
            {
                return true;
            }
            return false;
            
        }


    }

    /// <summary>
    /// Its only state is the message handed to the constructor.
    /// </summary>
    public class XYLicenseException : Exception
    {
        public XYLicenseException(string messge)
            : base(messge)
        {
        }
        /// <summary>
        /// Returns the base message unchanged, so callers see exactly the constructor's text.
        /// </summary>
        public override string Message
        {
            get
            {
                return base.Message;
            }
        }
    }

    public class XYLicenseInfo
    {
        private string webName;
        private string webUrl;
        private DateTime endTime;
        private string productName;
        private string version;
        private bool isRemoveCopyright;

        public string WebName
        {
            get { return webName; }
            set { webName = value; }
        }
        public string WebUrl
        {
            get { return webUrl; }
            set { webUrl = value; }
        }
        public DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }
        public string ProductName
        {
            get { return productName; }
            set { productName = value; }
        }
        public string Version
        {
            get { return version; }
            set { version = value; }
        }
        public bool IsRemoveCopyright
        {
            get { return isRemoveCopyright; }
            set { isRemoveCopyright = value; }
        }
    }
}
