/*
 * Stores a Shka value with its own id and an inventory reference.
 */
namespace SelreRen.DataAccess
{
    public class TblMostSalesGoodsBriraRex
    {
        public int MostSalesGoodsBriraRexID {get;set;}
        public long Shka {get;set;}
    
        public virtual inventory inventory { get; set; }
    }
    
}
