/*
 * Shows the current user's registration profile as read-only text. On a GET, each profile field is
 * copied from userinfo into a protected string that the markup prints. Each empty field is then
 * replaced by an HTML notice linking to an edit page, and a non-empty homepage is turned into a
 * link. Finally the IM settings on FreeCode.Instance decide whether an IM name is exposed. A post
 * leaves every field at its empty default.
 */
using System;
using DRALEVIA.Configuration;
using DRALEVIA.Core;

namespace DRALEVIA.Page.user
{
    public partial class registerinfo : UserBasePage
    {
        public registerinfo()
        {
        }
        /// <summary>
        /// Stays false unless IM is enabled, so the markup can tell whether to show the IM name.
        /// </summary>
        protected bool isenablediM;
        protected string imname = "";
        /// <summary>
        /// Every display field starts as an empty string, so on a post the page renders blanks
        /// rather than nulls.
        /// </summary>
        protected string sex = "";
        protected string unitname = "";
        protected string homepage = "";
        protected string unittype = "";
        protected string post = "";
        protected string department = "";
        protected string supplypro = "";
        protected string linkman = "";
        protected string address = "";
        protected string email = "";
        protected string mobile = "";
        protected string telephone = "";
        protected string fax = "";
        protected string areaname = "";
        protected string zipcode = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.pageinfo.PageTitle = "注册信息";
            if (!XYRequest.IsPost())
            {
                this.sex = userinfo.sex;
                this.unitname = userinfo.unitname;
                this.homepage = userinfo.homepage;
                this.unittype = userinfo.unittype;
                this.post = userinfo.post;
                this.department = userinfo.department;
                this.supplypro = userinfo.supplypro;
                this.linkman = userinfo.linkman;
                // The address shown comes from userinfo.manageaddress.
                this.address = userinfo.manageaddress;
                this.email = userinfo.email;
                this.mobile = userinfo.mobile;
                this.telephone = userinfo.telephone;
                this.fax = userinfo.fax;
                this.areaname = userinfo.areaname;
                this.zipcode = userinfo.zipcode;
                // Equals is called on the copied value, so a null userinfo field would throw a
                // NullReferenceException here instead of showing the notice. Each placeholder
                // links to user/edituserinfo under WebURL with Suffix; for example, Suffix aspx
                // gives WebURL followed by user/edituserinfo.aspx.
                if (this.sex.Equals(""))
                    this.sex = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + config.WebURL +
                               "user/edituserinfo." + config.Suffix +
                               "\">此处补充联系人的性别，提高资料完善率>></a></span>";
                if (this.unitname.Equals(""))
                    this.unitname = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + config.WebURL +
                                    "user/edituserinfo." + config.Suffix +
                                    "\">此处补充公司名称，提高资料完善率>></a></span>";
                // homepage is the only field with a non-empty branch: the stored value is used
                // unchanged as both the href and the link text.
                if (!this.homepage.Equals(""))
                    this.homepage = "<a href=\"" + this.homepage + "\">" + this.homepage + "</a>";
                else
                    this.homepage = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + config.WebURL +
                                    "user/edituserinfo." + config.Suffix +
                                    "\">此处补充公司网址，提高资料完善率>></a></span>";
                if (this.unittype.Equals(""))
                    this.unittype = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + config.WebURL +
                                    "user/edituserinfo." + config.Suffix +
                                    "\">此处补充公司类别，提高资料完善率>></a></span>";
                if (this.post.Equals(""))
                    this.post = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + config.WebURL + "user/edituserinfo." +
                                config.Suffix + "\">此处补充您的职位，提高资料完善率>></a></span>";
                if (this.department.Equals(""))
                    this.department = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + config.WebURL +
                                      "user/edituserinfo." + config.Suffix +
                                      "\">此处补充您所在部门，提高资料完善率>></a></span>";
                // supplypro is the only placeholder that links to edituserinfomore instead of
                // edituserinfo.
                if (this.supplypro.Equals(""))
                    this.supplypro = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + config.WebURL +
                                     "user/edituserinfomore." + config.Suffix +
                                     "\">此处补充公司主营产品或服务，提高资料完善率>></a></span>";
                if (this.linkman.Equals(""))
                    this.linkman = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + config.WebURL +
                                   "user/edituserinfo." + config.Suffix +
                                   "\">此处补充联系人的真实姓名，提高资料完善率>></a></span>";
                if (this.address.Equals(""))
                    this.address = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + config.WebURL +
                                   "user/edituserinfo." + config.Suffix +
                                   "\">此处补充联系人的详细地址，提高资料完善率>></a></span>";
                if (this.email.Equals(""))
                    this.email = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + config.WebURL + "user/edituserinfo." +
                                 config.Suffix + "\">此处补充Email，提高资料完善率>></a></span>";
                if (this.mobile.Equals(""))
                    this.mobile = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + config.WebURL +
                                  "user/edituserinfo." + config.Suffix +
                                  "\">此处补充手机号码，提高资料完善率>></a></span>";
                if (this.telephone.Equals(""))
                    this.telephone = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + config.WebURL +
                                     "user/edituserinfo." + config.Suffix +
                                     "\">此处补充固定电话，提高资料完善率>></a></span>";
                if (this.fax.Equals(""))
                    this.fax = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + config.WebURL +
                               "user/edituserinfo." + config.Suffix +
                               "\">此处补充传真号码，提高资料完善率>></a></span>";
                if (this.areaname.Equals(""))
                    this.areaname = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + config.WebURL +
                                    "user/edituserinfo." + config.Suffix +
                                    "\">此处补充公司所在区域，提高资料完善率>></a></span>";
                if (this.zipcode.Equals(""))
                    this.zipcode = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + config.WebURL +
                                   "user/edituserinfo." + config.Suffix +
                                   "\">此处补充邮编，提高资料完善率>></a></span>";
                // imname and isenablediM are set only when IM is enabled; otherwise imname stays
                // empty and the flag stays false.
                if (FreeCode.Instance.IM.IsEnabled)
                {
                    this.imname = FreeCode.Instance.IM.Name;
                    this.isenablediM = true;
                }
            }
        }
    }
}
