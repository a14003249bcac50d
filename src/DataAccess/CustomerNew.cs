/*
 * Links one CUSTOMER to one News item through NewsID, with its own CustomerNewsID key.
 */
namespace SelreRen.DataAccess
{
    public class CustomerNew
    {
        public int CustomerNewsID { get; set; }
        public int NewsID { get; set; }
        public int Shmo { get; set; }
    
        public virtual CUSTOMER CUSTOMER { get; set; }
        public virtual News News { get; set; }
    }
}
