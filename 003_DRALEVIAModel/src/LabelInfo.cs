namespace DRALEVIA.Model
{
    /// <summary>
    /// 标签（XY_Label）：页面中的 {XY_名称} 换为按 L_Content 生成的HTML
    /// </summary>
    public class LabelInfo
    {
        public int L_ID { get; set; }
        /// <summary>标签名称（页面中写作 {XY_名称}）</summary>
        public string L_Name { get; set; }
        /// <summary>标签定义：{XY$标签类型┆参数$值┆...}，由标签设置对话框生成</summary>
        public string L_Content { get; set; }
    }
}
