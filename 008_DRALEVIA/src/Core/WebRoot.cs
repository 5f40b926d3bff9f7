using System;

namespace DRALEVIA.Core
{
    /// <summary>
    /// 站点根目录：在Web应用中为应用目录，在其它程序（如测试）中为程序目录
    /// </summary>
    internal static class WebRoot
    {
        public static string Path
        {
            // .appPath is what HttpRuntime.AppDomainAppPath reads; touching HttpRuntime itself would, under Mono,
            // swap in System.Web's configuration system, which fails outside the site (e.g. ConnectionStrings in tests).
            get { return AppDomain.CurrentDomain.GetData(".appPath") as string ?? AppDomain.CurrentDomain.BaseDirectory; }
        }
    }
}
