/*
 * Entity of the ApplicationRole1 set with an ID and an optional ParentID.
 */
namespace SelreRen.DataAccess
{
    public class ApplicationRole1
    {
        public int ID { get; set; }
        public int? ParentID { get; set; }
    }
}
