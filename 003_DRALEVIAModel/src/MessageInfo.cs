using System;

namespace DRALEVIA.Model
{
    /// <summary>
    /// 留言（u_Message）：U_ID 发送者，UR_ID 接收者
    /// </summary>
    public class MessageInfo
    {
        public long M_ID { get; set; }
        public long U_ID { get; set; }
        public long UR_ID { get; set; }
        public string M_Title { get; set; } = "";
        public string M_Content { get; set; } = "";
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
        /// <summary>发送者、接收者的类别（如 user、administrator），以及表单的其余联系项（表中暂无这些列）</summary>
        public string M_SenderType { get; set; } = "";
        public string M_RecverType { get; set; } = "";
        public bool M_UserType { get; set; }
        public bool M_Restore { get; set; }
        public string M_Phone { get; set; } = "";
        public string M_PQHao { get; set; } = "";
        public string M_PFHao { get; set; } = "";
        public string M_FQH { get; set; } = "";
        public string M_FGH { get; set; } = "";
        public string M_FFHM { get; set; } = "";
    }
}
