/*
 * A flat settings record with no behaviour, made of four groups of five members each sharing a
 * prefix, followed by four score values. Every int defaults to 0 and every remark string defaults
 * to empty, so a freshly built instance never exposes a null remark.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 诚信值与虚拟币的奖惩设置（b_FaithSet；FrrFath 存入 ErrFath 列）
    /// </summary>
    public class FaithSetInfo
    {
        /// <summary>
        /// Row key; it stays 0 until the caller assigns it.
        /// </summary>
        public int F_ID { get; set; }
        /// <summary>四组（GF、HF、UF 会员、BF 商业信息审核）各有：奖励的诚信值、虚拟币，违规扣的诚信值、虚拟币，说明</summary>
        public int GF_Fath { get; set; }
        public int GF_Money { get; set; }
        public int GF_FrrFath { get; set; }
        public int GF_ErrMoney { get; set; }
        public string GF_Remark { get; set; } = "";
        public int HF_Fath { get; set; }
        public int HF_Money { get; set; }
        public int HF_FrrFath { get; set; }
        public int HF_ErrMoney { get; set; }
        public string HF_Remark { get; set; } = "";
        public int UF_Fath { get; set; }
        public int UF_Money { get; set; }
        public int UF_FrrFath { get; set; }
        public int UF_ErrMoney { get; set; }
        public string UF_Remark { get; set; } = "";
        public int BF_Fath { get; set; }
        public int BF_Money { get; set; }
        public int BF_FrrFath { get; set; }
        public int BF_ErrMoney { get; set; }
        public string BF_Remark { get; set; } = "";
        /// <summary>基础分、热门、营业执照、证书的诚信分</summary>
        public int FS_Base { get; set; }
        public int FS_Hot { get; set; }
        public int FS_Licence { get; set; }
        public int FS_Certificate { get; set; }
    }
}
