/*
 * Plain data class with nullable minimum and maximum decimal bounds, a shka of inventory.shka's
 * type, and a reference to one inventory.
 */
namespace SelreRen.DataAccess
{
    using System;
    
    public class InventorySetting
    {
        public long ID { get; set; }
        public long shka { get; set; }
        public Nullable<decimal> MaxPrice { get; set; }
        public Nullable<decimal> MinPrice { get; set; }
        public Nullable<decimal> MaxTedad { get; set; }
        public Nullable<decimal> MinTedad { get; set; }
    
        public virtual inventory inventory { get; set; }
    }
}
