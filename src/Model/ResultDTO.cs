using System.Runtime.Serialization;
using static SelreRen.enums;

namespace SelreRen.Model
{
    /// <summary>The Touch API's answer: its state, the mood to show, a message and the result.</summary>
    [DataContract]
    public class ResultDTO<T>
    {
        [DataMember]
        public enuActionResultState style { get; set; }
        [DataMember]
        public enuMood mood { get; set; }
        [DataMember]
        public string message { get; set; }
        [DataMember]
        public T result { get; set; }
    }

    /// <summary>An application role as the customer side menu shows it.</summary>
    [DataContract]
    public class ApplicationDTO
    {
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public string Icon { get; set; }
    }
}
