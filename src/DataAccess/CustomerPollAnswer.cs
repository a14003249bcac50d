    
/*
 * Stores one CUSTOMER's answer to a Question as a Response string plus an optional OptionID.
 */
namespace SelreRen.DataAccess
{
    public class CustomerPollAnswer
    {
        public long ID { get; set; }
        public int shmo { get; set; }
        public long QuestionID { get; set; }
        public string Response { get; set; }
        /// <summary>
        /// Nullable, so an answer row may carry no option.
        /// </summary>
        public long? OptionID { get; set; }
    
        public virtual CUSTOMER CUSTOMER { get; set; }
        public virtual Question Question { get; set; }
    }
}
