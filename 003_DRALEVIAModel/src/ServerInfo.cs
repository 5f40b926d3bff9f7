/*
 * One upload server row; both strings default to empty and S_ID defaults to 0.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 上传文件服务器（b_Server）：S_URL 访问地址，S_Path 存放的物理路径。
    /// </summary>
    public class ServerInfo
    {
        public int S_ID { get; set; }
        public string S_URL { get; set; } = "";
        public string S_Path { get; set; } = "";
    }
}
