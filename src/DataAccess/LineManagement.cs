/*
 * Row linking integer keys and two independent flags to one osystem through a virtual navigation
 * property.
 */
namespace SelreRen.DataAccess
{
    public class LineManagement
    {
        public int RowID { get; set; }
        public int LineID { get; set; }
        public int Kind { get; set; }
        public bool ShowToCustomers { get; set; }
        public bool Active { get; set; }
    
        public virtual osystem osystem { get; set; }
    }
}
