/*
 * Holds one customer record as plain settable properties with no behaviour or validation of its
 * own, so any checks on these values have to happen in the code that fills or reads it.
 */
namespace SelreRen.DataAccess
{
    using System;
    
    public class KGCustomer
    {
        public int KGCustomersID { get; set; }
        public string CodeMeli { get; set; }
        public string Cell { get; set; }
        public string Tell1 { get; set; }
        public string Tell2 { get; set; }
        /// <summary>
        /// Date and time are kept as strings, so no format is enforced here.
        /// </summary>
        public string DateServer { get; set; }
        public string TimeServer { get; set; }
        public string Address { get; set; }
        public string Explain { get; set; }
        public Nullable<int> ShmoInCustomer { get; set; }
        public bool Active { get; set; }
        public Nullable<double> Lat { get; set; }
        public Nullable<double> Lng { get; set; }
        public string UserName { get; set; }
        public string PassWord { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
