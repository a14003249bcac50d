/*
 * Defines the data contract named "company". It carries one company's contact strings together
 * with lists of lines, visitors and anbars. Only members marked DataMember are written by
 * DataContractSerializer; the unmarked ones are kept in memory only.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SelreRen
{
    [Serializable()]
    [DataContract(Name = "company")]
    public class DTOCompany
    {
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
        public string CMeli { get; set; }

        [DataMember()]
        public string CPos { get; set; }

        [DataMember()]
        public string VisName { get; set; }

        [DataMember()]
        public string VisCell { get; set; }

        /// <summary>
        /// Has no DataMember, so the data-contract serializer skips it, and a deserialized company
        /// leaves it null.
        /// </summary>
        public string BaseImageUrl { get; set; }

        [DataMember()]
        public List<DTOLine> Lines { get; set; }

        [DataMember()]
        public List<Visitor> Visitors { get; set; }

        [DataMember()]
        public List<Anbar> Anbars { get; set; }

        /// <summary>
        /// Serialized as a byte array; a null Logo stays null after a round trip.
        /// </summary>
        [DataMember()]
        public byte[] Logo { get; set; }
        /// <summary>
        /// Like BaseImageUrl, this list and the next two have no DataMember, so they are left out
        /// of the contract.
        /// </summary>
        public List<Bank> Banks { get; set; }
        public List<BankName> BankNames { get; set; }
        public List<PaymentTime> PaymentTimes { get; set; }
    }
}
