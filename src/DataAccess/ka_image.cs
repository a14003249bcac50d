/*
 * Stores a raw byte array alongside two integer fields, with no navigation properties.
 */
namespace SelreRen.DataAccess
{
    public class ka_image
    {
        public int shka { get; set; }
        public byte[] pic { get; set; }
        public int rdf { get; set; }
    }
}
