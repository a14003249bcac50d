namespace SelreRen
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a Masir when he, she wants to dminister this article service
    /// </summary>
    [Serializable]
    [DataContract(Name = "Masir")]
    public class Masir
    {
        /// <summary>
        /// Get and set ID.
        /// </summary>
        [DataMember]
        public int ID { get; set; }

        /// <summary>
        /// Get and set shomareMasir.
        /// </summary>
        [DataMember]
        public int shomareMasir { get; set; }

        /// <summary>
        /// Get and set visRdf.
        /// </summary>
        [DataMember]
        public int visRdf { get; set; }

        /// <summary>
        /// Get and set Date.
        /// </summary>
        [DataMember]
        public string Date { get; set; }
    }
}
