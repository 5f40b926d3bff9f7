using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Page;
using DRALEVIA.Page.admin;
using DRALEVIA.Configuration;


namespace DRALEVIA.Page.user
{
    /// <summary>
    /// userbasepage 页面继承类
    /// </summary>
    public class UserBasePage : UserCenter
    {
        protected  String d="";
        protected  String infourl ="";
        /// <summary>
        /// 内页代码中的初始化函数
        /// 用户中心所用的模运用到获取的基本信息
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            //用户不是企业用户
            if (userinfo.usertype == false)
            {
                Response.Redirect(config.WebURL + "person/");
            }

            //读取留言的数目
            userinfo.messagecount = Business.Utils.GetTotalRecotd("XYV_RecverManage", "M_ID"," M_HasReply=0 and  UR_ID=" + userinfo.userid.ToString() );
            if (userinfo.messagecount > 0)
            {
                pageinfo.Meta += "<script language=\"JavaScript\">var step=0;var _page_title = document.title;function flash_title(){step++;if (step==3) {step=1}if (step==1) {document.title='【你有新的消息】' + _page_title}if (step==2) {document.title='【　　　　　　】' + _page_title}setTimeout(\"flash_title()\",600);}flash_title();</script>";
            }
            //用户的默认头像
            userinfo.logo = DRALEVIA.Business.Attachment.GetInfoDefaultImgHref(AttachmentItem.ndividuallogo, userinfo.userid);
            //除用户外的其他参数
            InitOtherParam();



            IsAllowSeeInfo();
        }
        /// <summary>
        /// 是否允许看到审核信息
        /// </summary>
        private void IsAllowSeeInfo()
        {
            //获取文件名称
            string Pagename = DRALEVIA.Core.XYRequest.GetPageName();
            string[] FormArray = { "index", "registerinfo", "edituserinfo",  "edituserinfomore", "edituserpassword", "receiveinvestmentmessagelist", "receivemessageinfo" };
            int FormState = 0;
            //如果还没有通过审核
            if (userinfo.isaudited.Equals(false))
            {
                for (int i = 0; i < FormArray.Length; i++)
                {
                    //如果匹配成功退出
                    if (Pagename.Contains(FormArray[i]))
                    {
                        FormState++;
                        break;
                    }
                }
                if (FormState.Equals(0))
                {
                    GotoMsgBoxPage("抱歉你还没有通过审核,无法进行其他操作！", 3, config.WebURL + "user/edituserinfo." + config.Suffix);
                    return;
                }
            }

            if (userinfo.unitname == "")
            {
                for (int i = 0; i < FormArray.Length; i++)
                {
                    //如果匹配成功退出
                    if (Pagename.Contains(FormArray[i]))
                    {
                        FormState++;
                        break;
                    }
                }
                if (FormState.Equals(0))
                {
                    GotoMsgBoxPage("请填写完整的企业资料！", 3, config.WebURL + "user/edituserinfo." + config.Suffix);

                }
            }
        }
        /// <summary>
        /// 读取管理菜单
        /// </summary>
        /// <returns></returns>
        protected DataTable GetManageMenu()
        {
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("ModuleName");
            dtResult.Columns.Add("link");

            DataRow dr = null;

            string carchename = String.Empty;



            foreach (ModuleInfo m in moduleConfig.ModuleItems)
            {
                if (m.State == true)
                {
                    carchename = m.EName;
                    if (!(m.PEName.Equals("")))
                    {
                        carchename = m.PEName;
                    }
                    dr = dtResult.NewRow();
                    dr["ModuleName"] = m.CName;
                    dr["link"] = GetManageLink(carchename) + "?ename=" + m.EName;
                    dtResult.Rows.Add(dr);
                }
            }
            return dtResult;
        }

        /// <summary>
        /// 打开不同的菜单页面
        /// </summary>
        /// <param name="parentModuleName"></param>
        /// <returns></returns>
        private string GetManageLink(string parentModuleName)
        {
            if (parentModuleName.Equals("offer")) { return "supplylist." + webInfo.WebSuffix; }
            if (parentModuleName.Equals("machining")) { return "buylist." + webInfo.WebSuffix; }
            if (parentModuleName.Equals("investment")) { return "businesslist." + webInfo.WebSuffix; }
            if (parentModuleName.Equals("service")) { return "surrogatelist." + webInfo.WebSuffix; }
            if (parentModuleName.Equals("exhibition")) { return "showlist." + webInfo.WebSuffix; }
            return "";
        }
        /// <summary>
        /// 读取并判断是否开通在线支付
        /// </summary>
        /// <returns></returns>
        private void InitOtherParam()
        {
            if (!DRALEVIA.Configuration.Payment.Instance.AlipayInfo.IsEnabled && !DRALEVIA.Configuration.Payment.Instance.ChinaBankInfo.IsEnabled && !DRALEVIA.Configuration.Payment.Instance.__99BillInfo.IsEnabled)
            {
                pageinfo.IsOnlinePayment = false;
            }
            else
            {
                pageinfo.IsOnlinePayment = true;
            }

            if (webInfo.IsRegisterEmail == false)
            {
                userinfo.activation = true;
            }

        }

    /// <summary>
    /// 查询InfoType的Str
    /// </summary>
    /// <param name="moduleName"></param>
    /// <param name="infoTypeId"></param>
    /// <returns></returns>
    protected string GetInfoTypeStr(string moduleName, string infoTypeId)
    {
        List<ModuleItemInfo> modelInfo = moduleConfig.GetItem(moduleName).Item;
        foreach (ModuleItemInfo usInfo in modelInfo)
        {
            if (usInfo.ID.ToString().Equals(infoTypeId))
            {
                return usInfo.InfoTypeStr;
            }
        }
        return "sell";
    }

    /// <summary>
    /// 查询详细页的URL
    /// </summary>
    /// <param name="moduleName"></param>
    /// <param name="infoTypeId"></param>
    /// <param name="infoId"></param>
    /// <returns></returns>
    protected string GetInfoUrl(string moduleName, string infoTypeId, string infoId)
    {
        string Urllink = webInfo.WebDomain + "search/{0}.aspx?flag={1}&infoid={2}";
        string staticUrllink = webInfo.WebDomain + "search/{0}-{1}-{2}." + webInfo.WebSuffix;

        string infoTypeStr = "sell";
        List<ModuleItemInfo> modelInfo = moduleConfig.GetItem(moduleName).Item;
        foreach (ModuleItemInfo usInfo in modelInfo)
        {
            if (usInfo.ID.ToString().Equals(infoTypeId))
            {
                if (usInfo.InfoType == DRALEVIA.Configuration.InfoType.Supply)
                {
                    infoTypeStr = "sell";
                    break;
                }
                else
                {
                    infoTypeStr = "buy";
                    break;
                }
            }
        }
        if (webInfo.IsBogusStatic)
        {
            return string.Format(staticUrllink, infoTypeStr, moduleName, infoId);
        }
        else
        {
            return string.Format(Urllink, infoTypeStr, moduleName, infoId);
        }
    }

    }
    /// <summary>
    /// userfirendlink 页面继承类
    /// </summary>
    public class userfirendlink : UserBasePage
    {
        public DataTable infolist;
        /// <summary>
        /// 内页代码中的初始化函数
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "友情链接列表";
            if (!XYRequest.IsPost())
            {
                BindData();
            }
            else
            {
                DeleteLink();
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            string query = " UserID=" + userinfo.userid;
            pageinfo.PageSize = 20;
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            int totalRecord = 0;
            infolist = Business.Utils.GetPaginationData("XY_UserFirendLink", "LinkId", "*", "LinkId desc", query, pageinfo.PageSize, pageinfo.PageIndex, out totalRecord);
            pageinfo.TotalRecord = totalRecord;
            SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/userfirendlink." + config.Suffix + "?userid=" + userinfo.userid, pageinfo.TotalRecord, pageinfo.PageSize);
        }
        /// <summary>
        /// 删除功能
        /// </summary>
        private void DeleteLink()
        {
            string delId = XYRequest.GetString("sd_id");
            if (!IsOwnLinks(delId))
            {
                GotoMsgBoxPage("删除失败！", config.WebURL + "user/userfirendlink." + config.Suffix);
                return;
            }
            UserFirendLink friendlink = new UserFirendLink();
            int result = friendlink.Delete(delId);
            if (result > 0)
            {
                GotoMsgBoxPage("删除成功！", config.WebURL + "user/userfirendlink." + config.Suffix);
            }
            else
            {
                GotoMsgBoxPage("删除失败！", config.WebURL + "user/userfirendlink." + config.Suffix);
            }
            BindData();
        }
        /// <summary>
        /// 所选链接是否都属于当前用户
        /// </summary>
        private bool IsOwnLinks(string delId)
        {
            string[] ids = delId.Split(',');
            foreach (string id in ids)
            {
                long n;
                if (!Int64.TryParse(id.Trim(), out n)) return false;
            }
            return Business.Utils.GetTotalRecotd("XY_UserFirendLink", "LinkId", " LinkId in (" + delId + ") and UserID=" + userinfo.userid) == ids.Length;
        }
    }
    /// <summary>
    /// sendmessageinfo 页面继承类
    /// </summary>
    public class sendmessageinfo : UserBasePage
    {
        public String HasReply = "";
        public String content = "";
        public String messagetime = "";
        public String companyname = "";
        public String linkman = "";
        public String linkphone = "";
        public String linkfax = "";
        public String mobile = "";
        public String Email = "";
        public String province = "";
        public String address = "";
        public String title = "";
        public String sex = "";
        protected MessageInfo em = new MessageInfo();

        /// <summary>
        /// 内页代码中的初始化函数
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "我发出留言的详细信息";
            pageinfo.OnLoadEvents =  " messageinfo();";
            if (!XYRequest.IsPost())
            {
                messageinfo();
            }
           
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void messageinfo()
        {
            if (XYRequest.GetQueryString("M_ID").ToString() != "")
            {
                Message Mg = new Message();
                em = Mg.GetItem(Convert.ToInt64(XYRequest.GetQueryString("M_ID").ToString()));
                if (em != null && em.U_ID == userinfo.userid)
                {
                    bool HasReall = em.M_HasReply;
                    if (Convert.ToBoolean(HasReall.ToString().ToLower()) == true)
                    {
                        HasReply = "已查看";
                    }
                    else
                    {
                        HasReply = "未查看";
                    }
                    content = em.M_Content.ToString();
                    messagetime = em.M_AddTime.ToShortDateString();
                    companyname = em.M_CompanyName.ToString();
                    linkman = em.M_UserName.ToString();
                    if (em.M_PHMa.ToString() != "")
                    {
                        linkphone = em.M_PHMa.ToString();
                    }
                    if (em.M_FHM.ToString() != "")
                    {
                        linkfax = em.M_FHM.ToString();
                    }
                    if (em.M_Moblie.ToString() != "")
                    {
                        mobile = em.M_Moblie.ToString();
                    }
                    if (em.M_Email.ToString() != "")
                    {
                        Email = em.M_Email.ToString();
                    }
                    if (em.M_Adress.ToString() != "")
                    {
                        address = em.M_Adress.ToString();
                    }
                    if (em.M_Title.ToString() != "")
                    {
                        title = em.M_Title.ToString();
                    }
                    if (em.M_Sex.ToString().ToLower() == "true")
                    {
                        sex = "先生";
                    }
                    else
                    {
                        sex = "女士";
                    }
                }
            }
        }
    }
    /// <summary>
    /// resumeinfo 页面继承类
    /// </summary>
    public class resumeinfo : UserBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "简历详细";
            pageinfo.OnLoadEvents = " inviteinfo();";
            try
            {
                //是GET
                if (!pageinfo.IsPost)
                {
                    GetList();
                }
                else
                {
                    UpdataType();
                }

            }
            catch (Exception Err)
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = Err.Message.Replace("\n", "<br/>");
                pageinfo.MsgboxURL = "user." + config.Suffix + "";
                throw (Err);
            }
        }
        //List
        protected IndividualInfo Ind = new IndividualInfo();
        public String name = "";
        public String sex = "";
        public String phone = "";
        public String mobil = "";
        public String address = "";
        public String code = "";
        public String postcode = "";
        public String yeas = "";
        public String age = "本科 ";
        public String Birhday = "";
        public String gradyte = "";
        public String caname = "";
        public ResumeInfo re = new ResumeInfo();
        public string kurl = "";
        public string imgurl = "";



        public void GetList()
        {
            try
            {
                if (XYRequest.GetQueryString("RE_ID").ToString() != "" && OwnIds(XYRequest.GetQueryString("RE_ID"), "XYV_JobResume", "ER_ID", "CompanyID") != "")
                {
                    //借收集ID
                    Int64 Ids = Convert.ToInt64(XYRequest.GetQueryString("RE_ID"));
                    Resume r = new Resume();
                    Individual ip = new Individual();
                    ResumeInfo ri = new ResumeInfo();
                    r.UpdateLookTyep(Ids, 2);

                    DataTable dt = r.GetDataTable(Ids);


                    //用户编号
                    Int64 Userid = Convert.ToInt64(dt.Rows[0]["U_ID"].ToString());
                    Ind = ip.GetItem(Userid);
                    if (Ind != null)
                    {
                        DataTable dtkurl = new DataTable();
                        Attachment attach = new Attachment();
                        Int32 ServerID;
                        Server server = new Server();
                        ServerInfo si = new ServerInfo();
                        ServerID = server.GetCurrentServerID();//获取当前服务器的ID
                        si = server.GetItem(ServerID);
                        kurl = si.S_URL.ToString();
                        dtkurl = attach.GetDataTable(Userid, AttachmentItem.ExpertLogo, UploadFileType.Image);
                        dtkurl.DefaultView.RowFilter = "At_Index=1";
                        if (dtkurl.DefaultView.Count > 0)
                        {
                            imgurl = kurl + dtkurl.Rows[0]["At_Path"].ToString();
                        }
                        else
                        {
                            imgurl = config.WebURL + "templates/" + config.TemplatePath + "/images/WelcomeInfro_32.gif";
                        }
                        name = Ind.UI_Name;
                        if (Ind.UI_Sex == true)
                        {
                            sex = "男";
                        }
                        else
                        {
                            sex = "女";
                        }
                        phone = Ind.Telephone;
                        address = Ind.UI_Address;
                        code = Ind.UI_Code;
                        postcode = Ind.UI_Postcode;
                        mobil = Ind.UI_Mobil;
                        Area wi = new Area();
                        AreaInfo area = new AreaInfo();
                        area = wi.GetItem(Ind.AreaID);
                        caname = area.FullNameAll;
                        ResumeInfo comin = new ResumeInfo();
                        comin = r.GetItem(Userid);

                        Area itemcom = new Area();

                        try
                        {
                            comin.RE_Intentadd = itemcom.GetItem(DRALEVIA.Core.MyConvert.GetInt32(comin.RE_Intentadd)).FullNameAll;
                        }
                        catch
                        { }

                        re = comin;
                        age = comin.RE_Schoolage;
                        yeas = comin.RE_JobYear;
                        gradyte = comin.RE_Gyear.ToString();
                    }
                }
                else
                {
                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = "没有选择记录，无法进行操作。";
                }
            }
            catch (Exception Err)
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = Err.Message.Replace("\n", "<br/>");
                pageinfo.MsgboxURL = "user/." + config.Suffix + "";
                throw (Err);
            }
        }
        /// <summary>
        /// 更改状态
        /// </summary>
        public void UpdataType()
        {
            if (XYRequest.GetQueryString("RE_ID").ToString() != "" && OwnIds(XYRequest.GetQueryString("RE_ID"), "XYV_JobResume", "ER_ID", "CompanyID") != "")
            {
                //借收集ID
                Int64 REID = Convert.ToInt64(XYRequest.GetQueryString("RE_ID"));
                Resume re = new Resume();
                //收集状态
                int Type = Convert.ToInt32(XYRequest.GetFormString("Type"));
                int Status;
                Status = re.UpdateType(REID, Type);
                if (Status > 0)
                {
                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = "修改成功，<a href=\"" + config.WebURL + "user/engagelist." + config.Suffix + "\">2秒钟自动跳转如果没有跳转请点此处！</a>";
                    pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/engagelist." + config.Suffix + "\"> ";

                }
                else
                {
                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = "修改失败，<a href=\"" + config.WebURL + "user/engagelist." + config.Suffix + "\">2秒钟自动跳转如果没有跳转请点此处！</a>";
                    pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/engagelist." + config.Suffix + "\"> ";
                }
            }
            else
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "没有信息，<a href=\"" + config.WebURL + "user/resume." + config.Suffix + "\">2秒钟自动跳转如果没有跳转请点此处！</a>";
                pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/engagelist." + config.Suffix + "\"> ";
            }

        }
    }
}
