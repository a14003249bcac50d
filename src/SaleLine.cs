/*
 * Data contract named "SaleLine" carrying a line's SysID and its name, address and contact fields.
 * It repeats most DTOLine fields but is keyed by SysID and has no ShSabt, kind_f or Eteb members.
 */
using System;
using System.Runtime.Serialization;

namespace SelreRen
{
    [Serializable()]
    [DataContract(Name = "SaleLine")]
    public class SaleLine
    {
        [DataMember()]
        public int SysID { get; set; }
        [DataMember()]
        public string Name { get; set; }
        [DataMember()]
        public string Address { get; set; }
        [DataMember()]
        public string Tel1 { get; set; }
        [DataMember()]
        public string Tel2 { get; set; }
        [DataMember()]
        public string Fax { get; set; }
        [DataMember()]
        public string CEgh { get; set; }
        [DataMember()]
        public string CPos { get; set; }
    }
}
