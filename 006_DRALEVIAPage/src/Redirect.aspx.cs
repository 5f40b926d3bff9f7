/*
 * Sets the shared page message from the msg query value: "0" gives the paused-information text,
 * "-1" gives the deleted-information text, and any other value leaves the message unchanged.
 */
using DRALEVIA.Template;
using DRALEVIA.Core;
namespace DRALEVIA.Page
{
    public class Redirect : BasePage
    {
        public Redirect()
            : base()
        {
            if(XYRequest.GetQueryString("msg").ToString()=="0")
            {
                pageinfo.Message = "该信息已被暂停!";
            }
            if(XYRequest.GetQueryString("msg").ToString()=="-1")
            {
                pageinfo.Message = "该信息已被删除!";
            }
          
        }
        
    }
}
