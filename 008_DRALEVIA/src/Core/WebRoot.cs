/*
 * Returns the application domain's base directory, which serves as the root for site-relative file
 * paths.
 */
using System;

namespace DRALEVIA.Core
{
    /// <summary>
    /// 站点根目录：Web应用的程序域以站点根目录为基目录，其它程序（如测试）为程序所在目录
    /// </summary>
    internal static class WebRoot
    {
        public static string Path
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }
    }
}
