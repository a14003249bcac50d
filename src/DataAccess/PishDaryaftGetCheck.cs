/*
 * Holds one check row for a PishDaryaft: bank details, serial and Price, linked to its parent
 * through GhnoPishDaryaft and the PishDaryaft back reference.
 */
namespace SelreRen.DataAccess
{
    public class PishDaryaftGetCheck
    {
        public int RowID { get; set; }
        public int GhnoPishDaryaft { get; set; }
        public string sardate { get; set; }
        public string ShomareHesab { get; set; }
        public string BankName { get; set; }
        public string Shobe { get; set; }
        public string Serial { get; set; }
        public decimal Price { get; set; }
        public virtual PishDaryaft PishDaryaft { get; set; }
    }
}
