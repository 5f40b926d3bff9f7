/*
 * Holds one setting record that links a member id (U_ID) and a block id (S_ID) with a block type
 * string, two counts and a begin/end date range. All of these are get/set properties with no
 * validation. Values are stored exactly as assigned, so limits on counts or dates are not enforced
 * by this class.
 */
using System;

namespace DRALEVIA.Model
{
    public class UserRefurbishSetInfo
    {

        #region 私有变量
            private int _r_id;//R_ID，Int，
            /// <summary>
            /// U_ID and S_ID are held as Int64 while R_ID is a 32-bit int, so copying an id from
            /// the wider fields into R_ID needs a cast.
            /// </summary>
            private Int64 _u_id;//U_ID，会员ID，Int
            private Int64 _s_id;//s_ID，区块ID，Int
            private string _s_type;//S_Type，区块类型，Nvarchar(50)
            private int _s_tnum;//S_Tnum，天刷新数量，Int
            private int _s_cnum;//S_Cnum，一次刷新数量
            /// <summary>
            /// Unset dates stay at DateTime.MinValue, and nothing here checks that S_Bdate comes
            /// before S_Edate.
            /// </summary>
            private DateTime _s_bdate;//S_Bdate，开始日期，DateTime
            private DateTime _s_edate;//S_Edate，结束日期，DateTime
        #endregion

        #region 公有方法
            #region Property
        /// <summary>
        /// r_ID，Int
        /// </summary>
            public int R_ID
            {
                get { return _r_id; }
                set { _r_id = value; }
            }
        /// <summary>
        /// U_ID，会员ID，Int
        /// </summary>
            public Int64 U_ID
            {
                get { return _u_id; }
                set { _u_id = value; }
            }
        /// <summary>
        /// s_ID，区块ID，Int
        /// </summary>
            public Int64 S_ID
            {
                get { return _s_id; }
                set { _s_id = value; }
            }
        /// <summary>
        /// S_Type，区块类型，Nvarchar(50)
        /// </summary>
            public string S_Type
            {
                get { return _s_type; }
                set { _s_type = value; }
            }
        /// <summary>
        /// S_Bdate，开始日期，DateTime
        /// </summary>
            public DateTime S_Bdate
            {
                get { return _s_bdate; }
                set { _s_bdate = value; }
            }
        /// <summary>
        /// S_Edate，结束日期，DateTime
        /// </summary>
            public DateTime S_Edate
            {
                get { return _s_edate; }
                set { _s_edate = value; }
            }
           
            /// <summary>
            /// Any int is kept, including 0 or a negative value, and the default is 0; S_Cnum below
            /// behaves the same way.
            /// </summary>
            public int S_Tnum
            {
                get { return _s_tnum; }
                set { _s_tnum = value; }
            }
           
            public int S_Cnum
            {
                get { return _s_cnum; }
                set { _s_cnum = value; }
            }
        #endregion
        #endregion
    }
}
