/*
 * Public fields, not properties, describe the logged-in member: account data, the company profile
 * used when usertype is true, the personal profile used when it is false, and page-filled counters
 * and images. Every string field starts empty, so pages can test whether unitname or realname is
 * empty without checking for null; value-type fields start at their defaults.
 */
using System;

namespace DRALEVIA.Model
{
    /// <summary>
    /// 当前登录的会员（Business.CheckUser.UserInfo，页面基类的 userinfo）。
    /// 帐号与资料由 CheckUser 读出；messagecount、logo、imgurl、advice、reason 等由页面填写。
    /// </summary>
    public class LoginUserInfo
    {
        /// <summary>
        /// Member id; 0 until set.
        /// </summary>
        public long userid;
        public string loginname = "";
        public string email = "";
        /// <summary>true 企业会员，false 个人会员</summary>
        public bool usertype;
        public bool isaudited;
        public int gradeid;
        /// <summary>等级大图标</summary>
        public string gradebigimgurl = "";
        /// <summary>
        /// DateTime.MinValue until assigned.
        /// </summary>
        public DateTime regdate;
        /// <summary>可用公司产品分类（等级有商铺权限）</summary>
        public bool iscompanyprotype;
        public bool activation;

        /// <summary>公司名称，空表示企业资料未填写</summary>
        public string unitname = "";
        /// <summary>公司类别名称</summary>
        public string unittype = "";
        public string linkman = "";
        /// <summary>“先生”或“女士”</summary>
        public string sex = "";
        /// <summary>
        /// Boolean form of the contact's sex kept beside the sex text; nothing here keeps the two
        /// in step.
        /// </summary>
        public bool sexbool;
        public string post = "";
        public string department = "";
        public string telephone = "";
        public string fax = "";
        public string mobile = "";
        public string zipcode = "";
        public string address = "";
        public string manageaddress = "";
        public int areaid;
        public string areaname = "";
        public string homepage = "";
        public string supplypro = "";
        public string supplyorbuy = "";
        public string character = "";
        public string mode = "";
        public string employeetotal = "";

        /// <summary>个人会员的真实姓名，空表示个人资料未填写</summary>
        public string realname = "";
        /// <summary>个人会员的身份证号</summary>
        public string idcode = "";

        public string advice = "";
        public string reason = "";
        /// <summary>
        /// Counts start at 0 and hold only what a page last assigned.
        /// </summary>
        public int messagecount;
        public int noseesysmsgcount;
        public int linkmannum;
        public string imgurl = "";
        public string logo = "";
        public string shopannounce = "";
    }
}
