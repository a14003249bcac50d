using System;
using System.Data.Entity.Spatial;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SelreRen
{
    /// <summary>
    /// Entity Container to get all information of cardholder entity in database.
    /// </summary>
    [Serializable]
    [DataContract(Name = "CardHolderDTO")]
    public class CardHolderDTO
    {
        /// <summary>
        /// To get or set cardHolderID as int
        /// </summary>
        [DataMember]
        public int CardHolderID { get; set; }

        /// <summary>
        /// To get or set showOrder as int
        /// </summary>
        [DataMember]
        public int ShowOrder { get; set; }

        /// <summary>
        /// To get or set title as string
        /// </summary>
        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// To get or set cardType as int
        /// </summary>
        [DataMember]
        public int CardType { get; set; }

        /// <summary>
        /// To get or set cards as virtual
        /// </summary>
        [DataMember]
        public virtual ICollection<CardDTO> Cards { get; set; }
    }
}
