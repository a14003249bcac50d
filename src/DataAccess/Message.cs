/*
 * Holds one message: its text, a from/to date range kept as strings, audience and active flags,
 * and a set of SubMessage records that starts empty.
 */
namespace SelreRen.DataAccess
{
    using System.Collections.Generic;
    
    public class Message
    {
        public Message()
        {
            this.SubMessages = new HashSet<SubMessage>();
        }
    
        public long ID { get; set; }
        public string Text { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public bool IsForAll { get; set; }
        public bool Active { get; set; }
    
        public virtual ICollection<SubMessage> SubMessages { get; set; }
    }
}
