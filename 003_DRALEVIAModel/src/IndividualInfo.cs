/*
 * Plain holder of one member's personal details; strings start empty and UI_Sex starts true, so an
 * unfilled instance reads as male.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 个人会员资料（u_Individual）
    /// </summary>
    public class IndividualInfo
    {
        public long U_ID { get; set; }
        /// <summary>真实姓名</summary>
        public string UI_Name { get; set; } = "";
        /// <summary>true 男</summary>
        public bool UI_Sex { get; set; } = true;
        /// <summary>身份证号</summary>
        public string UI_Code { get; set; } = "";
        public string UI_Address { get; set; } = "";
        public string UI_Postcode { get; set; } = "";
        public string UI_Mobil { get; set; } = "";
        public string Telephone { get; set; } = "";
        public int AreaID { get; set; }
        public string U_Email { get; set; } = "";
        public int UI_Flag { get; set; }

        /// <summary>
        /// Alias of Telephone: reading or writing either name touches the same value, so if both
        /// are set, only the last write is kept.
        /// </summary>
        public string UI_LinkTelephone { get { return Telephone; } set { Telephone = value; } }
    }
}
