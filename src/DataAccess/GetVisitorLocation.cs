/*
 * Plain holder of one visitor location sample: device ID, a numeric timestamp, longitude, latitude
 * and a text time, each property backed by its own private field.
 */
namespace SelreRen.DataAccess
{
    public class GetVisitorLocation
    {
        private int _deviceID;
        private long _dateAndTime;
        private double _longitude;
        private double _latitude;
        private string _persianTime;
        /// <summary>
        /// The accessors read and write the fields directly, with no checks or conversion.
        /// </summary>
        public int DeviceID { get => _deviceID; set => _deviceID = value; }
        public long DateAndTime { get => _dateAndTime; set => _dateAndTime = value; }
        public double Longitude { get => _longitude; set => _longitude = value; }
        public double Latitude { get => _latitude; set => _latitude = value; }
        public string PersianTime { get => _persianTime; set => _persianTime = value; }
    }
}
