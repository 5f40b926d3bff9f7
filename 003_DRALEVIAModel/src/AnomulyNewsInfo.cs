/*
 * Holds one irregular news entry as private fields behind get/set properties, filled either one
 * property at a time or through the five-argument constructor. Title and link may each hold
 * several values separated by |. Unlike the auto-property models, the strings here start as null
 * rather than empty.
 */
using System;

namespace DRALEVIA.Model
{
    /// <summary>
    /// 异常新闻（不规则新闻）：标题、链接、添加时间与是否推荐
    /// </summary>
    public class AnomulyNewsInfo
    {
        private long _ai_id;//AI_ID
        private string _ai_title;//AI_Title标题，多条以|分隔
        private string _ai_link;//AI_Link链接，多条以|分隔
        private DateTime _ai_addtime;//AI_AddTime添加时间
        private bool _ai_iscommend;//AI_IsCommend是否推荐

        /// <summary>
        /// Leaves every field at its default: 0, null strings, DateTime.MinValue and false.
        /// </summary>
        public AnomulyNewsInfo() { }

        public AnomulyNewsInfo(long aiid, string aititle, string ailink, DateTime aiaddtime, bool aiiscommend)
        {
            this._ai_id = aiid;
            this._ai_title = aititle;
            this._ai_link = ailink;
            this._ai_addtime = aiaddtime;
            this._ai_iscommend = aiiscommend;
        }

        public long AI_ID
        {
            get { return _ai_id; }
            set { _ai_id = value; }
        }

        public string AI_Title
        {
            get { return _ai_title; }
            set { _ai_title = value; }
        }

        public string AI_Link
        {
            get { return _ai_link; }
            set { _ai_link = value; }
        }

        public DateTime AI_AddTime
        {
            get { return _ai_addtime; }
            set { _ai_addtime = value; }
        }

        public bool AI_IsCommend
        {
            get { return _ai_iscommend; }
            set { _ai_iscommend = value; }
        }
    }
}
