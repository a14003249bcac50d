/*
 * Data contract named "Visitor" holding a visitor's name, cell, VisRdf and SysId;
 * DTOCompany.Visitors holds a list of these.
 */
using System;
using System.Runtime.Serialization;

namespace SelreRen
{
    [Serializable()]
    [DataContract(Name = "Visitor")]
    public class Visitor
    {
        [DataMember()]
        public string VisName { get; set; }
        [DataMember()]
        public string VisCell { get; set; }
        [DataMember()]
        public int VisRdf { get; set; }        
        [DataMember()]
        public int SysId { get; set; }        
    }
}
