/*
 * Holds one car's name, color, sh_pelak and two nullable weights, and links the car to a Device
 * and a visitor through virtual references.
 */
namespace SelreRen.DataAccess
{
    using System;
    
    public partial class car
    {
        public int rdf_car { get; set; }
        public string name { get; set; }
        public string color { get; set; }
        public string sh_pelak { get; set; }
        public Nullable<double> vazn { get; set; }
        public Nullable<double> vazn_bar { get; set; }
        public Nullable<int> rdf_vis { get; set; }
        /// <summary>
        /// DeviceID is nullable, so a car can be stored without a device id.
        /// </summary>
        public Nullable<int> DeviceID { get; set; }
    
        public virtual Device Device { get; set; }
        public virtual visitor visitor { get; set; }
    }
}
