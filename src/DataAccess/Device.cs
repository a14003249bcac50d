/*
 * Describes one device by product key, CPU identifier, status, type, name and date strings, and
 * holds its related DeviceLocation, visitor and car records as collections.
 */
using System;
using System.Collections.Generic;

namespace SelreRen.DataAccess
{
    public class Device
    {
        /// <summary>
        /// Starts every collection as an empty HashSet rather than null, so items can be added to a
        /// new Device right away.
        /// </summary>
        public Device()
        {
            this.DeviceLocations = new HashSet<DeviceLocation>();
            this.visitors = new HashSet<visitor>();
            this.cars = new HashSet<car>();
        }
    
        public int DeviceID { get; set; }
        public string ProductKey { get; set; }
        public string CPUID { get; set; }
        public Nullable<int> Status { get; set; }
        public string ActivationDate { get; set; }
        public string ExpirationDate { get; set; }
        public Nullable<int> SysID { get; set; }
        public Nullable<int> DeviceType { get; set; }
        public string DeviceName { get; set; }
        public string AppID { get; set; }
    
        public virtual ICollection<DeviceLocation> DeviceLocations { get; set; }
        public virtual ICollection<visitor> visitors { get; set; }
        public virtual ICollection<car> cars { get; set; }
    }
}
