/*
 * Shows the current user's saved supply favorites from XYV_SupplyFavorite, ten per page, newest
 * At_PulishDate first. A post whose "buy" field equals the delete button text passes sd_id to
 * Favorite.Delete, then sets a message box with a two-second refresh to user/index. Every request,
 * GET or POST, ends by reloading the list.
 */
using System;
using System.Data;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Business;
namespace DRALEVIA.Page.user
{
    public partial class favoritelist : UserBasePage
    {
        #region 自定义成员字段

        public DataTable infolist = new DataTable();

        #endregion

       
        #region OnLoad 事件处理方法

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "收藏商业信息列表";
            pageinfo.OnLoadEvents = " messageinfo();";
            if (!pageinfo.IsPost)
            {
                this.GetList();
            }
            else
            {
                string sd_id = XYRequest.GetFormString("sd_id");
                int rue = 0;
                // Both conditions are needed: a non-empty sd_id and a button value exactly equal
                // to 删除. Any other post only reloads the list.
                if (sd_id.Length > 0 && XYRequest.GetFormString("buy") == "删除")
                {
                    Favorite Ite = new Favorite();
                    rue = Ite.Delete(sd_id);
                    // A result of zero also counts as success here, so a delete that matched no
                    // rows still shows the success message.
                    if (rue >= 0)
                    {

                        pageinfo.PageError = 1;
                        pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/index." + config.Suffix + "\">删除成功，2秒钟自动跳转如果没有跳转请点此处！</a>";
                        pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/index." + config.Suffix + "\"> ";
                        pageinfo.MsgboxURL = "" + config.WebURL + "user/index." + config.Suffix + "";
                    }

                }
                this.GetList();
            }
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 获取列表
        /// </summary>
        private void GetList()
        {
            string strWhere = " where  U_ID=" + this.userinfo.userid.ToString() + "";
            string fields = "*", tbname = " XYV_SupplyFavorite ";
            string ordercol = " order by At_PulishDate DESC ";
            // Convert.ToInt32 throws on a non-numeric PageIndex; an empty value falls back to page
            // 1.
            if (XYRequest.GetQueryString("PageIndex").ToString() != "")
            {
                pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
            }
            else
            {
                pageinfo.PageIndex = 1;
            }
            // Unlike the Business.Utils helpers, Function.GetRows and GetPages take a filter that
            // includes the "where" keyword itself.
            pageinfo.TotalRecord = Function.GetRows(tbname, "Fa_ID", strWhere);
            pageinfo.PageSize = 10;
            SetPagination(pageinfo.PageIndex, config.WebURL + "user/favoritelist." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);

            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, strWhere, ordercol, tbname, fields, "Fa_ID");
        }
        #endregion
    }
}
