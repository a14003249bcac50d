namespace SelreRen
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a Message when he, she wants to visitor of this article service
    /// </summary>
    [Serializable]
    [DataContract(Name = "Message")]
    public class VisMessage
    {
        /// <summary>
        /// Get and set Id.
        /// </summary>
        [DataMember]
        public long Id { get; set; }

        /// <summary>
        /// Get and set ReadTimeDate.
        /// </summary>
        [DataMember]
        public DateTime? ReadTimeDate { get; set; }

        /// <summary>
        /// Get and set ReadTime.
        /// </summary>
        [DataMember]
        public string ReadTime { get; set; }

        /// <summary>
        /// Get and set ReadDate.
        /// </summary>
        [DataMember]
        public string ReadDate { get; set; }

        /// <summary>
        /// Get and set CreateDate.
        /// </summary>
        [DataMember]
        public string CreateDate { get; set; }

        /// <summary>
        /// Get and set CreateTimeDate.
        /// </summary>
        public DateTime CreateTimeDate { get; set; }

        /// <summary>
        /// Get and set CreateTime.
        /// </summary>
        public string CreateTime { get; set; }

        /// <summary>
        /// Get and set MessageTitle.
        /// </summary>
        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// Get and set MessageImportant.
        /// </summary>
        [DataMember]
        public int isImportant { get; set; }

        /// <summary>
        /// Get and set VisitorId.
        /// </summary>
        [DataMember]
        public long VisitorId { get; set; }

        /// <summary>
        /// Get and set MessageDescription.
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Get and set Status.
        /// </summary>
        [DataMember]
        public int Status { get; set; }

        [DataMember]
        public string Result { get; set; }
    }
}
