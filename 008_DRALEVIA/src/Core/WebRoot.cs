using System;

namespace DRALEVIA.Core
{
    /// <summary>
    /// 站点根目录：在Web应用中为应用目录，在其它程序（如测试）中为程序目录。
    /// 读应用域数据 .appPath 而不读 HttpRuntime：Mono 中不在网站里的程序一用到 HttpRuntime，配置系统就改读网站配置而出错
    /// </summary>
    internal static class WebRoot
    {
        public static string Path
        {
            get { return AppDomain.CurrentDomain.GetData(".appPath") as string ?? AppDomain.CurrentDomain.BaseDirectory; }
        }
    }
}
