/*
 * Data contract for one location sample: an integer and a string identifier, a long DT value, and
 * readings for double longitude, latitude and altitude plus float accuracy, speed and bearing. It
 * holds no logic.
 */
using System;
using System.Runtime.Serialization;
using System.Web;

namespace SelreRen
{
    [Serializable()]
    [DataContract(Name = "QuarazoLocation")]
    public class QuarazoLocation
    {
        [DataMember]
        public int ShMo { get; set; }

        [DataMember]
        public string CPUID { get; set; }

        [DataMember]
        public long DT { get; set; }

        [DataMember]
        public double Longitude { get; set; }

        [DataMember]
        public double Latitude { get; set; }

        [DataMember]
        public double Altitude { get; set; }

        [DataMember]
        public float Accuracy { get; set; }

        [DataMember]
        public float Speed { get; set; }

        [DataMember]
        public float Bearing { get; set; }
    }
}
