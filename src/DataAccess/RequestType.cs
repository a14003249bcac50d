/*
 * Entity naming a request type with an Active flag; Request refers to it.
 */
namespace SelreRen.DataAccess
{
    public class RequestType
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
    }
}
