/*
 * Links one osystem to one News, keeping their integer keys beside both navigation properties.
 */
namespace SelreRen.DataAccess
{
    public class LineNew
    {
        public int LineNewsID { get; set; }
        public int NewID { get; set; }
        public int SysID { get; set; }
    
        public virtual osystem osystem { get; set; }
        public virtual News News { get; set; }
    }
}
