/*
 * Describes one image entry tied to an inventory item through a virtual navigation property.
 */
namespace SelreRen.DataAccess
{
    public class Kala_Image
    {
        public long ID { get; set; }
        public long shka { get; set; }
        public int rdf { get; set; }
        /// <summary>
        /// These flags are independent, so one entry may set several at once.
        /// </summary>
        public bool IsProgram { get; set; }
        public bool IsTablet { get; set; }
        public bool IsSite { get; set; }
        public string ImageExtension { get; set; }
        public int version { get; set; }
    
        public virtual inventory inventory { get; set; }
    }
}
