/*
 * Holds one Pos row of a PishDaryaft, with a price, ShomarePeygiri and PosBankRdf, plus references
 * to a BANK and to the parent record.
 */
namespace SelreRen.DataAccess
{
    public class PishDaryaftPos
    {
        public int RowID { get; set; }
        public int GhnoPishDaryaft { get; set; }
        public decimal price { get; set; }
        public int PosBankRdf { get; set; }
        public string ShomarePeygiri { get; set; }
        public virtual BANK BANK { get; set; }
        public virtual PishDaryaft PishDaryaft { get; set; }
    }
}
