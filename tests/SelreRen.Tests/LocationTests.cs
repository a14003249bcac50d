/*
 * Stores locations in two ways, through the local service and through a hand-built Teltonika codec
 * 8 packet that Main parses and saves. It then reads back the online and offline locations of
 * visitors. Packet lays out the bytes, Big writes each value big-endian, and the result is hex
 * text that Main takes. The first test checks the parsed GPS values, the stored DeviceLocations
 * rows and the JSON of both location queries. The second test checks that an unknown IMEI, an
 * empty packet or an unknown CPU stores nothing, and that a truncated packet makes Main throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelreRen.DataAccess;
using SelreRen.TalveVio.DataParser;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>T10: device and visitor locations, and fixes from a Teltonika tracker.</summary>
    public class LocationTests : IClassFixture<ServiceFixture>
    {
        /// <summary>
        /// IMEI of seeded Device 2. Fixes saved under this value are expected back as rows with
        /// DeviceID 2.
        /// </summary>
        const string IMEI = "356307042441013";
        readonly ServiceFixture service;

        public LocationTests(ServiceFixture service)
        {
            this.service = service;
        }

        /// <summary>A codec 8 packet: preamble, data length, codec, count, records, count, CRC-16/IBM of codec to count.</summary>
        static string Packet(params (long ms, int lon, int lat, short speed, long odometer)[] fixes)
        {
            // Data starts with codec 8 and the record count. The CRC below covers this list only,
            // not the preamble or the length.
            var data = new List<byte> { 8, (byte)fixes.Length };
            foreach (var f in fixes)
            {
                // Each record opens with an 8-byte timestamp in milliseconds.
                data.AddRange(Big(f.ms, 8));
                data.Add(1);
                // Longitude and latitude are 4-byte integers scaled by ten million, so 513600000
                // later reads as 51.36. Altitude 1200 and angle 90 follow as 2-byte values, and
                // the stored rows carry Angle 90.
                data.AddRange(Big(f.lon, 4).Concat(Big(f.lat, 4)).Concat(Big(1200, 2)).Concat(Big(90, 2)));
                // Satellite count, followed by speed as a 2-byte value.
                data.Add(9);
                data.AddRange(Big(f.speed, 2));
                // IO element: event id 0, 3 items: one 1-byte (id 1), none of 2 and 4 bytes, two 8-byte (ids 16, 17).
                data.AddRange(new byte[] { 0, 3, 1, 1, 1, 0, 0, 2, 16 });
                // The odometer is the value of IO id 16. IO id 17 follows with the 8-byte value 7.
                data.AddRange(Big(f.odometer, 8));
                data.Add(17);
                data.AddRange(Big(7, 8));
            }
            // The record count is repeated after the records, as the codec 8 frame requires.
            data.Add((byte)fixes.Length);
            // CRC-16 with initial value 0 over each data byte.
            int crc = 0;
            foreach (var b in data)
            {
                crc ^= b;
                // Each of the 8 shifts drops one bit, and 0xA001 is xored in when that bit was 1.
                for (var i = 0; i < 8; i++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
            }
            // Four zero preamble bytes come first, then the 4-byte data length, the data, and the
            // CRC widened to 4 bytes. Each byte becomes two upper-case hex digits.
            var packet = new byte[4].Concat(Big(data.Count, 4)).Concat(data).Concat(Big(crc, 4));
            return string.Concat(packet.Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// Byte i takes the bits at 8*(size-1-i), and bits above size bytes are cut. For example,
        /// Big(1200, 2) yields 0x04 then 0xB0.
        /// </summary>
        static IEnumerable<byte> Big(long value, int size) => Enumerable.Range(0, size).Select(i => (byte)(value >> (8 * (size - 1 - i))));

        [Fact]
        public void StoresDeviceAndTrackerFixesAndSendsVisitorsLocations()
        {
            service.Seed(db =>
            {
                // Car 1 ties visitor 8 to device 2. That is how the tracker fixes come back as
                // visitor 8's location.
                db.Devices.Add(new Device { DeviceID = 2, CPUID = IMEI, Status = 1, ExpirationDate = "1499/12/29" });
                db.visitors.Add(new visitor { vis_rdf = 7, vis_name = "Ali", rdf_device = 1 });
                db.visitors.Add(new visitor { vis_rdf = 8, vis_name = "Driver", kind = 4 });
                db.cars.Add(new car { rdf_car = 1, rdf_vis = 8, DeviceID = 2 });
            });
            var token = ServiceFixture.Token();
            var local = service.Local;

            // DT is sent in seconds and stored in milliseconds, so 1700000000 becomes
            // 1700000000000. The second call sets no CPUID, yet its row is also expected under
            // DeviceID 1.
            Assert.Equal("true", local.SetDeviceLocation(new QuarazoLocation { CPUID = ServiceFixture.CPUID, DT = 1700000000, Latitude = 35.6, Longitude = 51.3 }, token).Result);
            Assert.Equal("true", local.SetDeviceLocations(new List<QuarazoLocation> { new QuarazoLocation { DT = 1700000100, Latitude = 35.61, Longitude = 51.31 } }, token).Result);

            // In the second fix, lon 513600000, lat 357100000 and speed 50 are expected to parse
            // as 51.36, 35.71 and 50.
            var main = new Main(Packet((1700000200000, 513500000, 357000000, 40, 1), (1700000300000, 513600000, 357100000, 50, 2)));
            // The AVL records are expected under data.SubItems[2]. The GpsElement of each
            // AvlDataItem is picked from there.
            var gps = main.data.SubItems[2].SubItems.Where(d => d.Name == "AvlDataItem").Select(d => d.SubItems.Single(s => s.Name == "GpsElement")).ToList();
            Assert.Equal("35.71,51.36,50", string.Join(",", new[] { DataType.Latitude, DataType.Longitude, DataType.Speed }.Select(t => gps[1].SubItems.Single(s => s.DataType == t).Value)));
            main.SaveDataInDataBase(IMEI);

            // Visitor 9 has no location and is left out. Each other visitor gets only its latest
            // fix, 1700000100000 for visitor 7 and 1700000300000 for visitor 8.
            Assert.Equal("[{\"VisRdf\":7,\"DT\":1700000100000,\"DTEnd\":0,\"Longitude\":51.31,\"Latitude\":35.61},{\"VisRdf\":8,\"DT\":1700000300000,\"DTEnd\":0,\"Longitude\":51.36,\"Latitude\":35.71}]", local.GetVisitorsOnlineLocation(new List<VisitorFilter> { new VisitorFilter { Rdf = 7 }, new VisitorFilter { Rdf = 8 }, new VisitorFilter { Rdf = 9 } }, token).Result);
            // Rows sent through the service have no speed or angle. Tracker rows carry speed and
            // angle 90.
            using (var db = sacEntities.Context())
                Assert.Equal("1/1700000000000/35.6//,1/1700000100000/35.61//,2/1700000200000/35.7/40/90,2/1700000300000/35.71/50/90", string.Join(",", db.DeviceLocations.OrderBy(l => l.DateAndTime).ToList().Select(l => l.DeviceID + "/" + l.DateAndTime + "/" + l.Latitude + "/" + l.Speed + "/" + l.Angle)));

            // Today's fixes of visitor 7's device, not those of another day.
            var t = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // The first two fixes are one second and about a metre apart. The third is 0.1 degree
            // of latitude away.
            local.SetDeviceLocations(new List<QuarazoLocation> { new QuarazoLocation { DT = t, Latitude = 35.7, Longitude = 51.4 }, new QuarazoLocation { DT = t + 1, Latitude = 35.70001, Longitude = 51.4 }, new QuarazoLocation { DT = t + 2, Latitude = 35.8, Longitude = 51.4 } }, token);
            // The first two fixes are expected to merge into one entry spanning DT t to DTEnd t+1.
            // The third stands alone with DTEnd 0. All entries carry VisRdf 0.
            Assert.Equal("[{\"VisRdf\":0,\"DT\":" + t + "000,\"DTEnd\":" + (t + 1) + "000,\"Longitude\":51.4,\"Latitude\":35.7},{\"VisRdf\":0,\"DT\":" + (t + 2) + "000,\"DTEnd\":0,\"Longitude\":51.4,\"Latitude\":35.8}]", local.GetVisitorOfflineLocations(new VisitorFilter { Rdf = 7, DT = Helper.Util.GetCurrentShamsiDate() }, token).Result);
        }

        [Fact]
        public void TrackerFixesNeedAKnownDeviceAndAWholePacket()
        {
            // The fixes date from 1600000000000, so the final check finds any of them by
            // DateAndTime below 1700000000000.
            var packet = Packet((1600000000000, 513500000, 357000000, 40, 1), (1600000000001, 513600000, 357100000, 50, 2));
            // An unknown IMEI and an empty packet are both expected to store nothing without
            // throwing.
            new Main(packet).SaveDataInDataBase("NO-SUCH-IMEI");
            new Main("").SaveDataInDataBase(IMEI);
            // The first 60 hex characters are 30 bytes, which cut the first record short. Main is
            // expected to throw ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => new Main(packet.Substring(0, 60)));
            // An unknown CPUID is reported as ErrorCode 2 inside Result, not as a fault.
            Assert.Contains("\"ErrorCode\":2", service.Local.SetDeviceLocation(new QuarazoLocation { CPUID = "NO-CPU", DT = 1600000000 }, ServiceFixture.Token()).Result);
            using (var db = sacEntities.Context())
                Assert.False(db.DeviceLocations.Any(l => l.DateAndTime < 1700000000000));
        }
    }
}
