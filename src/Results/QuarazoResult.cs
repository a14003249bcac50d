using System.Runtime.Serialization;

namespace SelreRen.Results
{
    /// <summary>
    /// A QuarazoResult whose Result is a typed object rather than a JSON string.
    /// </summary>
    [DataContract]
    public class QuarazoResult<T>
    {
        [DataMember]
        public Enums.eResultStatus Status { get; set; }

        [DataMember]
        public T Result { get; set; }
    }
}
