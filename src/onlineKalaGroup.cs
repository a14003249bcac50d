/*
 * Declares onlineKalaGroup, a WCF data contract with no members.
 */
using System.Runtime.Serialization;

namespace SelreRen
{
    [DataContract]
    public class onlineKalaGroup
    {
    }
}
