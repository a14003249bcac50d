/*
 * A setting row: a text label, a long value, an address, an optional tab order and extra
 * explanatory text.
 */
namespace SelreRen.DataAccess
{
    using System;
    
    public class overal_setting
    {
        public int id { get; set; }
        public string dis { get; set; }
        public long value { get; set; }
        public string Address { get; set; }
        public Nullable<int> TabOrder { get; set; }
        public string ExternalExplain { get; set; }
    }
}
