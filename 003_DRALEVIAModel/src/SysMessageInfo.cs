/*
 * Holds one system message as an id, a 16-bit type code, a title and content. It is filled either
 * through the four-argument constructor or through the setters.
 */
using System;

namespace DRALEVIA.Model
{
    public class SysMessageInfo
    {
        private int _sm_id;//SM_ID
        /// <summary>
        /// As an Int16, a type code must fit in -32768 to 32767, and a wider int has to be cast by
        /// the caller.
        /// </summary>
        private Int16 _sm_type;// SM_Type
        private string _sm_title;//SM_Title标题
        private string _sm_content;//SM_Content系统消息

        /// <summary>
        /// Leaves both strings null and both numbers 0.
        /// </summary>
        public SysMessageInfo() { }

        public SysMessageInfo(int smid, Int16 smtype, string smtitle, string smcontent) 
        {
            this._sm_id = smid;//SM_ID
            this._sm_type = smtype;// SM_Type
            this._sm_title = smtitle;//SM_Title标题
            this._sm_content = smcontent;//SM_Content系统消息
        }
        public int SM_ID
        {
            get { return _sm_id; }
            set { _sm_id = value; }
        }

        public Int16 SM_Type
        {
            get { return _sm_type; }
            set { _sm_type = value; }
        }

        public string SM_Title
        {
            get { return _sm_title; }
            set { _sm_title = value; }
        }

        public string SM_Content
        {
            get { return _sm_content; }
            set { _sm_content = value; }
        }
    }
}
