/*
 * Data contract named "Line" describing one line's contact and registration strings;
 * DTOCompany.Lines holds a list of these.
 */
using System;
using System.Runtime.Serialization;

namespace SelreRen
{
    [Serializable()]
    [DataContract(Name = "Line")]
    public class DTOLine
    {
        [DataMember()]
        public int LineID { get; set; }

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
        public string ShSabt { get; set; }

        [DataMember()]
        public string CPos { get; set; }

        [DataMember()]
        public string CEgh { get; set; }

        /// <summary>
        /// This and Eteb are nullable, so a line without a value serializes as nil and reads back
        /// as null rather than zero.
        /// </summary>
        [DataMember()]
        public int? kind_f { get; set; }
        [DataMember()]
        public decimal? Eteb { get; set; }

    }
}
