/*
 * Pairs a method name string with a single on/off limit flag.
 */
namespace SelreRen.DataAccess
{
    public class LimitedService
    {
        public int id { get; set; }
        public string methodName { get; set; }
        public bool isLimit { get; set; }
    }
}
