// Stand-in for System.Device.Location.GeoCoordinate (System.Device is not in Mono): only the members the service calls.
namespace System.Device.Location
{
    public class GeoCoordinate
    {
        /// <summary>
        /// Unlike System.Device, the constructor has no range check, where the real class throws
        /// for latitude beyond ±90 or longitude beyond ±180.
        /// </summary>
        private const double EarthRadius = 6376500.0;

        public GeoCoordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }

        /// <summary>Great-circle (haversine) distance in metres.</summary>
        public double GetDistanceTo(GeoCoordinate other)
        {
            var lat1 = Latitude * Math.PI / 180.0;
            var lat2 = other.Latitude * Math.PI / 180.0;
            var dLat = lat2 - lat1;
            var dLon = (other.Longitude - Longitude) * Math.PI / 180.0;
            var a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(dLon / 2), 2);
            return EarthRadius * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }
    }
}
