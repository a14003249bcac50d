/*
 * Entity of the Icons set with only an ID; ApplicationRole.Icon1 refers to it.
 */
namespace SelreRen.DataAccess
{
    public class Icon
    {
        public int ID { get; set; }
    }
}
