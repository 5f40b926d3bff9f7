/*
 * Plain data holder for one online order; strings default to empty, and OF_AddTime defaults to the
 * local time at which the object is created.
 */
using System;

namespace DRALEVIA.Model
{
    /// <summary>
    /// 在线订购（u_OrderForm）：SD_ID 供应信息，U_ID 订购的会员，UR_ID 供应信息的发布者
    /// </summary>
    public class OrderFormInfo
    {
        public long OF_ID { get; set; }
        public long SD_ID { get; set; }
        public long U_ID { get; set; }
        public long UR_ID { get; set; }
        /// <summary>订购数量</summary>
        public int OF_Num { get; set; }
        public string OF_LinkMan { get; set; } = "";
        public string OF_LinkTel { get; set; } = "";
        public string OF_LinkAddress { get; set; } = "";
        public DateTime OF_AddTime { get; set; } = DateTime.Now;
    }
}
