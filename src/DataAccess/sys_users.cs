namespace SelreRen.DataAccess
{
    using System;

    public class sys_users
    {
        public int user_id { get; set; }
        public string GUID { get; set; }
        /// <summary>
        /// DateTimeGUID is nullable and is set separately from GUID.
        /// </summary>
        public Nullable<DateTime> DateTimeGUID { get; set; }
    }
}
