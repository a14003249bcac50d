/*
 * Links a PishDaryaft, through GhnoPishDaryaft, to a Shfacfo value together with the Price
 * attached to it.
 */
namespace SelreRen.DataAccess
{
    public class PishDaryaftMultiFactor
    {
        public int RowID { get; set; }
        public int GhnoPishDaryaft { get; set; }
        public int Shfacfo { get; set; }
        public decimal Price { get; set; }
        public virtual PishDaryaft PishDaryaft { get; set; }
    }
}
