/*
 * One titled message tied to a DeviceID and a VisID, with a send time and an optional read time,
 * each kept as a DateTime and as a date string.
 */
using System;
    
namespace SelreRen.DataAccess
{
    public class DeviceMessage
    {
        public long RowID { get; set; }
        public int VisID { get; set; }
        public int DeviceID { get; set; }
        /// <summary>
        /// Null while no read time is recorded.
        /// </summary>
        public Nullable<System.DateTime> ReadTime { get; set; }
        public string ReadDate { get; set; }
        public System.DateTime SendTime { get; set; }
        public string SendDate { get; set; }
        public string Message { get; set; }
        public string Title { get; set; }
    }
}
