using System.Drawing.Imaging;
using DRALEVIA.Business;
using DRALEVIA.Core;
using System.Web;
using DRALEVIA.Model;
using DRALEVIA.Template;
namespace DRALEVIA.Page.Upload
{
    // 枚举缩略图返回选项
    /// <summary>
    /// 图片上传状态
    /// </summary>
    public enum CreateThumbnailState
    {
        /// <summary>
        /// 尺寸错误
        /// </summary>
        DimensionError = 0,
        /// <summary>
        /// 尺寸小于要生成缩略图尺寸
        /// </summary>
        DimensionSmall = 1,
        /// <summary>
        /// 生成成功
        /// </summary>
        Succeed = 2,
        /// <summary>
        /// 原图片地址错误
        /// </summary>
        NotFound = 3
    }
}
