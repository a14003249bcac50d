/*
 * Maps one cart row that links a CUSTOMER and an inventory item with a quantity.
 */
namespace SelreRen.DataAccess
{
    public class CustomerCart
    {
        public int CustomerCartID { get; set; }
        public long Shka { get; set; }
        /// <summary>
        /// Decimal allows fractional quantities.
        /// </summary>
        public decimal Quantity { get; set; }
        public int Shmo { get; set; }
    
        public virtual CUSTOMER CUSTOMER { get; set; }
        public virtual inventory inventory { get; set; }
    }
}
