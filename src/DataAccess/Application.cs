/*
 * Entity of the Applications set carrying only its integer ID; ApplicationRole.Application
 * navigates to it.
 */
namespace SelreRen.DataAccess
{
    public class Application
    {
        public int ID { get; set; }
    }
}
