/*
 * Flat record of a date string plus four integer references, with no navigation properties or
 * behaviour.
 */
namespace SelreRen.DataAccess
{
    public class MasirDay
    {
        public int ID { get; set; }
        public string Date_ { get; set; }
        public int VisRdf { get; set; }
        public int CityRdf { get; set; }
        public int RegionRdf { get; set; }
        public int MasirRdf { get; set; }
    }
}
