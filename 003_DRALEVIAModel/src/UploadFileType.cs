namespace DRALEVIA.Model
{
    /// <summary>
    /// 附件文件类别（附件表 At_FileType 列）：Unknown 不限类别。
    /// </summary>
    public enum UploadFileType
    {
        Unknown = 0,
        /// <summary>图片，At_FileType = 'image'</summary>
        Image = 1,
        Img = Image,
        /// <summary>非图片的文件</summary>
        NoPicture = 2,
        /// <summary>营业执照，At_FileType = 'license'</summary>
        BusinessLicense = 3
    }
}
