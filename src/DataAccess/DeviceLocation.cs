/*
 * One timestamped position for a Device, with latitude and longitude plus optional angle, speed
 * and accuracy.
 */
using System;
    
namespace SelreRen.DataAccess
{
    public class DeviceLocation
    {
        public long ID { get; set; }
        public int DeviceID { get; set; }
        /// <summary>
        /// A long rather than a DateTime, so readers must know how the time is encoded.
        /// </summary>
        public long DateAndTime { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public Nullable<short> Angle { get; set; }
        public Nullable<double> Speed { get; set; }
        public Nullable<decimal> Accuracy { get; set; }
    
        public virtual Device Device { get; set; }
    }
}
