/*
 * Entity row with a sender's name, mobile, Enail, text and a DateTime kept as a string, typed by
 * RequestTypeID and navigating to its RequestType.
 */
namespace SelreRen.DataAccess
{
    using System;

    public class Request
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Mobile { get; set; }
        public string Enail { get; set; }
        public string Text { get; set; }
        public string DateTime { get; set; }
        public int RequestTypeID { get; set; }

        public virtual RequestType RequestType { get; set; }
    }
}
