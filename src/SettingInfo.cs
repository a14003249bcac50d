namespace SelreRen
{
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents the settings sent to the client
    /// </summary>
    [Serializable]
    [DataContract(Name = "SettingInfo")]
    public class SettingInfo
    {
        /// <summary>
        /// Get and set image path
        /// </summary>
        [DataMember]
        public string imagePath { get; set; }

        /// <summary>
        /// Get and set jozKol
        /// </summary>
        [DataMember]
        public string jozKol { get; set; }

        /// <summary>
        /// Get and set list of onlineKalaGroup
        /// </summary>
        [DataMember]
        public IList<onlineKalaGroup> onlineKalaGroup { get; set; }
        /// <summary>
        /// Each brand pairs an int with a string. Tuple has no data contract of its own, so it is
        /// serialized through its private fields, and clients must read that shape.
        /// </summary>
        [DataMember]
        public List<Tuple<int, string>> brands { get; set; }

        /// <summary>
        /// This list is not set by the class, so it stays null unless filled and is then sent as a
        /// nil element.
        /// </summary>
        [DataMember]
        public List<long> topSells { get; set; }

    }
}
