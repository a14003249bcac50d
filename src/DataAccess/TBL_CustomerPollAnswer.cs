/*
 * Row of one customer's answer to a poll, keyed by ID and carrying shmo and PollID, a done flag,
 * an add date, four text fields BS1 to BS4 and a comment.
 */
using System;

namespace SelreRen.DataAccess
{
    public class TBL_CustomerPollAnswer
    {
        public int ID { get; set; }
        public int shmo { get; set; }
        public int PollID { get; set; }
        public bool done { get; set; }
        public DateTime AddDate { get; set; }
        public string BS1 { get; set; }
        public string BS2 { get; set; }
        public string BS3 { get; set; }
        public string BS4 { get; set; }
        public string comment { get; set; }
    }
}
