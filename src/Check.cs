namespace SelreRen
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a Check when he, she wants to set in the system service
    /// </summary>
    [Serializable]
    [DataContract(Name = "Check")]
    public class Check
    {
        /// <summary>
        /// Get and set Id.
        /// </summary>
        [DataMember]
        public long Id { get; set; }

        /// <summary>
        /// Get and set Date.
        /// </summary>
        [DataMember]
        public string Date { get; set; }

        /// <summary>
        /// Get and set SarDate.
        /// </summary>
        [DataMember]
        public string SarDate { get; set; }

        /// <summary>
        /// Get and set getchkshhes.
        /// </summary>
        public string getchkshhes { get; set; }

        /// <summary>
        /// Get and set Bank.
        /// </summary>
        [DataMember]
        public string Bank { get; set; }

        /// <summary>
        /// Get and set Shobe.
        /// </summary>
        [DataMember]
        public string Shobe { get; set; }

        /// <summary>
        /// Get and set Serial.
        /// </summary>
        [DataMember]
        public string Serial { get; set; }

        /// <summary>
        /// Get and set Mablagh.
        /// </summary>
        [DataMember]
        public decimal Mablagh { get; set; }

        /// <summary>
        /// Get and set shmo the customer.
        /// </summary>
        [DataMember]
        public long shmo { get; set; }

        /// <summary>
        /// Get and set Description.
        /// </summary>
        [DataMember]
        public string CheckDescription { get; set; }

        /// <summary>
        /// Get and set Status.
        /// </summary>
        [DataMember]
        public int Status { get; set; }
    }
}
