/*
 * One message row plus the contact fields of the form that sent it. M_AddTime is stamped when the
 * object is created, not when it is saved. M_Sex starts true, the remaining strings start empty
 * and the booleans start false, so a new message reads as unviewed and unanswered.
 */
using System;

namespace DRALEVIA.Model
{
    /// <summary>
    /// 留言（u_Message）：U_ID 发送者（-1、-2 系统），UR_ID 接收者（0 为网站管理员）
    /// </summary>
    public class MessageInfo
    {
        public long M_ID { get; set; }
        public long U_ID { get; set; }
        public long UR_ID { get; set; }
        public string M_Title { get; set; } = "";
        public string M_Content { get; set; } = "";
        /// <summary>
        /// DateTime.Now gives local time, so stored values depend on the server's time zone.
        /// </summary>
        public DateTime M_AddTime { get; set; } = DateTime.Now;
        /// <summary>接收者是否已查看</summary>
        public bool M_HasReply { get; set; }
        public string M_CompanyName { get; set; } = "";
        /// <summary>联系人</summary>
        public string M_UserName { get; set; } = "";
        /// <summary>true 先生，false 女士</summary>
        public bool M_Sex { get; set; } = true;
        /// <summary>电话</summary>
        public string M_PHMa { get; set; } = "";
        /// <summary>传真</summary>
        public string M_FHM { get; set; } = "";
        public string M_Moblie { get; set; } = "";
        public string M_Email { get; set; } = "";
        public string M_Adress { get; set; } = "";
        /// <summary>
        /// Nullable, so a message with no area stays null rather than 0.
        /// </summary>
        public long? Area_ID { get; set; }
        public int ClickNum { get; set; }
        /// <summary>发送者类别："user" 会员，"administrator" 给管理员</summary>
        public string M_SenderType { get; set; } = "";
        public string M_RecverType { get; set; } = "";
        /// <summary>true 企业会员，false 个人会员</summary>
        public bool M_UserType { get; set; }
        /// <summary>是否已回复</summary>
        public bool M_Restore { get; set; }
        public string M_RTitle { get; set; } = "";
        /// <summary>
        /// The reply fields start empty; an empty M_RContent alone does not tell whether M_Restore
        /// is set.
        /// </summary>
        public string M_RContent { get; set; } = "";
        /// <summary>表单的其余联系项（表中暂无这些列）</summary>
        public string M_Phone { get; set; } = "";
        public string M_PQHao { get; set; } = "";
        public string M_PFHao { get; set; } = "";
        public string M_FQH { get; set; } = "";
        public string M_FGH { get; set; } = "";
        public string M_FFHM { get; set; } = "";
    }
}
