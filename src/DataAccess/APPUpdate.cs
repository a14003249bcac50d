/*
 * Entity row of the APPUpdates set, holding an ID, version text and dis.
 */
namespace SelreRen.DataAccess
{
    public class APPUpdate
    {
        public int ID { get; set; }
        public string Version { get; set; }
        public string dis { get; set; }
    }
}
