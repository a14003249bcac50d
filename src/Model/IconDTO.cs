/*
 * Declares IconDTO, a WCF data contract with no members.
 */
using System.Runtime.Serialization;

namespace SelreRen.Model
{
    [DataContract]
    public class IconDTO
    {
    }
}
