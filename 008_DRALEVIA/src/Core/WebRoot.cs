using System;
using System.Web;

namespace DRALEVIA.Core
{
    /// <summary>
    /// 站点根目录：在Web应用中为应用目录，在其它程序（如测试）中为程序目录
    /// </summary>
    internal static class WebRoot
    {
        public static string Path
        {
            get { return HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory; }
        }
    }
}
