/*
 * Plain classes with no logic: a header record with a cash amount, an extra amount and three child
 * lists, the rows of those lists, a date-and-visitor filter, and a PishFactor summary row. Each
 * child row holds GhnoPishDaryaft, which links it back to a header.
 */
namespace SelreRen
{
    public class PishDaryaftDTO
    {
        public int GhnoPishDaryaft { get; set; }
        public decimal Naghd { get; set; }
        public string Date { get; set; }
        public string Comment { get; set; }
        public int Shmo { get; set; }
        public string DateRecive { get; set; }
        public int Shfac { get; set; }
        public int VisitorID { get; set; }
        public int SysID { get; set; }
        public string ClockTime { get; set; }
        public int GhnoInDar { get; set; }
        public decimal Extra { get; set; }
        /// <summary>
        /// Nothing here creates these lists, so each stays null until a caller assigns it.
        /// </summary>
        public System.Collections.Generic.List<PishDaryaftGetCheckDTO> checksList { get; set; }
        public System.Collections.Generic.List<PishDaryaftMultiFactorDTO> multiFactorList { get; set; }
        public System.Collections.Generic.List<PishDaryaftPosDTO> posList { get; set; }
    }

    public class PishDaryaftGetCheckDTO
    {
        public int RowID { get; set; }
        /// <summary>
        /// This repeats the header's GhnoPishDaryaft, and nothing here keeps the two values equal.
        /// </summary>
        public int GhnoPishDaryaft { get; set; }
        public string sardate { get; set; }
        public string ShomareHesab { get; set; }
        public string BankName { get; set; }
        public string Shobe { get; set; }
        public string Serial { get; set; }
        public decimal Price { get; set; }
    }

    public class PishDaryaftPosDTO
    {
        public int RowID { get; set; }
        public int GhnoPishDaryaft { get; set; }
        public decimal price { get; set; }
        public int PosBankRdf { get; set; }
        public string ShomarePeygiri { get; set; }
    }

    public class PishDaryaftMultiFactorDTO
    {
        public int RowID { get; set; }
        public int GhnoPishDaryaft { get; set; }
        public int Shfacfo { get; set; }
        public decimal Price { get; set; }
    }

    public class PishFactorFilter
    {
        /// <summary>
        /// Dates are held as strings, and no format or order between StartDate and EndDate is
        /// enforced here.
        /// </summary>
        public string StartDate;
        public string EndDate;
        public System.Collections.Generic.List<int> Visitors;
    }

    /// <summary>
    /// Uses public fields instead of properties. Here shfacfo is a long, while
    /// PishDaryaftMultiFactorDTO.Shfacfo is an int.
    /// </summary>
    public class PishFactor
    {
        public long shfacfo;

        public decimal price;

        public int status;

        public string description;

        public string date;

        public string visitor;

        public string customer;
    }
}
