namespace SelreRen.DataAccess
{
    public class setting
    {
        public int objid { get; set; }
        /// <summary>
        /// VAL is a string, so any numeric or flag setting arrives as text.
        /// </summary>
        public string VAL { get; set; }
    }
}
