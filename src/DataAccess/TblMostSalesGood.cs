/*
 * Pairs a Shka value with a UserID and references the matching inventory and sys_users objects.
 */
namespace SelreRen.DataAccess
{
    public class TblMostSalesGood
    {
        public int MostSalesGoodsID {get;set;}
        public long Shka {get;set;}
        public int UserID {get;set;}
    
        public virtual inventory inventory { get; set; }
        public virtual sys_users sys_users { get; set; }
    }
    
}
