/*
 * Ties one inventory item to one anbar, keeping the int and long keys beside decimal and integer
 * values and a name.
 */
namespace SelreRen.DataAccess
{
    public class inventory_anbars
    {
        public int rdf_anbars { get; set; }
        public long shka { get; set; }
        public decimal mojkavah { get; set; }
        public int mojkajoz { get; set; }
        public string name { get; set; }
        public decimal tedbastebandi { get; set; }
    
        public virtual anbar anbar { get; set; }
        public virtual inventory inventory { get; set; }
    }
}
