/*
 * Turns a hex string into bytes and parses them into a tree of named Data nodes: preamble, array
 * length, a block of location records and a CRC. SaveDataInDataBase then walks that tree and
 * stores one DeviceLocation row per qualifying record for the device given by its IMEI argument.
 * The constructor must fill data before saving is called. On blank text data stays null, and
 * saving then fails inside its own try and only logs the exception.
 */
using SelreRen.DataAccess;
using SelreRen.Helper;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;

namespace SelreRen.TalveVio.DataParser
{
    public class Main
    {
        /// <summary>
        /// Root of the parsed tree. It stays null when the constructor receives blank text.
        /// </summary>
        public Data data;
        private static readonly log4net.ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public Main(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return;
            // A malformed hex pair makes byte.Parse throw, and that exception leaves the
            // constructor.
            var bytes = StringToBytes(text);
            data = DecodeTcpData(bytes);
        }

        /// <summary>
        /// Reads each pair of hex digits as one byte, so "0A1F" gives {0x0A, 0x1F}. An odd trailing
        /// character is dropped by the integer halving.
        /// </summary>
        private byte[] StringToBytes(string data)
        {
            // bytes size is half of text characters size
            var bytes = new byte[data.Length / 2];

            var curentIndex = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = byte.Parse(data.Substring(curentIndex, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                curentIndex += 2;
            }

            return bytes;
        }

        private Data DecodeTcpData(byte[] bytes)
        {
            // ReadData takes no offset, so the order of the calls below decides which bytes each
            // field receives. Changing that order would misread every later field.
            var dataReader = new DataReader(bytes);

            var preambleItems = dataReader.ReadData(4, DataType.Preamble);
            var avlDataArrayLength = dataReader.ReadData(4, DataType.AvlDataArrayLength);
            var avlDataArray = DecodeAvlData(dataReader);
            var crc = dataReader.ReadData(4, DataType.Crc);

            var allData = new Data("Data") { SubItems = new[] { preambleItems, avlDataArrayLength, avlDataArray, crc } };

            return allData;
        }

        /// <summary>
        /// Parses a codec id and a record count, then one record per count, then a closing count
        /// byte. The result also carries a segment spanning all of them.
        /// </summary>
        private Data DecodeAvlData(DataReader parser)
        {
            var codecId = parser.ReadData(1, DataType.CodecId);
            var avlDataCount = parser.ReadData(1, DataType.AvlDataCount);

            var subItems = new List<Data>() { codecId, avlDataCount };

            var dataAvl = new Data("AvlData");

            //read avl data items count
            for (var i = 0; i < int.Parse(avlDataCount.Value); i++)
            {
                // A new decoder is made per record with the shared reader, so each one continues
                // where the previous record ended.
                var decoder = new PacketDecoder(parser, codecId.Value);

                var firstAvlSegment = decoder.AvlItems.First().ArraySegment;

                // The span runs from the first record field up to the start of the last IO
                // sub-item plus one byte. For example, offsets 10 and 40 give a length of 31.
                var avlDataItem = new Data("AvlDataItem") { ArraySegment = new ArraySegment<byte>(firstAvlSegment.Array, firstAvlSegment.Offset, decoder.IoElementSubItems.Last().ArraySegment.Offset - firstAvlSegment.Offset + 1) };
                // The GPS span is a fixed 15 bytes starting at the first GPS sub-item.
                var gpsElement = new Data("GpsElement") { ArraySegment = new ArraySegment<byte>(firstAvlSegment.Array, decoder.GpsElementSubItems.First().ArraySegment.Offset, 15) };
                var ioElement = new Data("IOElement") { ArraySegment = new ArraySegment<byte>(firstAvlSegment.Array, decoder.IoElementSubItems.First().ArraySegment.Offset, decoder.IoElementSubItems.Last().ArraySegment.Offset - decoder.IoElementSubItems.First().ArraySegment.Offset + 1) };

                gpsElement.SubItems = decoder.GpsElementSubItems.ToArray();
                ioElement.SubItems = decoder.IoElementSubItems.ToArray();

                var itemSubItems = new List<Data>();
                itemSubItems.AddRange(decoder.AvlItems);
                itemSubItems.Add(gpsElement);
                itemSubItems.Add(ioElement);
                avlDataItem.SubItems = itemSubItems.ToArray();

                subItems.Add(avlDataItem);
            }

            // The closing count is read after all records. Being one byte, it lets the span below
            // end exactly at it.
            subItems.Add(parser.ReadData(1, DataType.AvlDataCount));
            dataAvl.SubItems = subItems.ToArray();
            dataAvl.ArraySegment = new ArraySegment<byte>(codecId.ArraySegment.Array, codecId.ArraySegment.Offset, subItems.Last().ArraySegment.Offset - codecId.ArraySegment.Offset + 1);


            return dataAvl;
        }

        public void SaveDataInDataBase(string IMEIDevise)
        {

            try
            {
                // The result is null when no "AvlData" node exists. The foreach then throws and
                // the outer catch logs it.
                var list = data.SubItems.FirstOrDefault(f => f.Name == "AvlData")?.SubItems.Where(w => w.Name == "AvlDataItem").ToList();
                var context = sacEntities.Context();
                var dateToodey = Helper.Util.ReturnDateServer(context);
                List<DeviceLocation> DevicesLocation = new List<DeviceLocation>();
                foreach (var item in list)
                {
                    try
                    {
                        // A record qualifies only if its IO element has at least one IoValue8B
                        // entry whose value is not "IGNORED_VALUE".
                        var IoElement = item.SubItems.FirstOrDefault(f => f.Name == "IOElement").SubItems.Where(w => w.DataType == DataType.IoValue8B && w.Value != "IGNORED_VALUE").ToList();
                        if (IoElement != null && IoElement.Any())
                        {
                            DeviceLocation RowtoInsert = new DeviceLocation();
                            // A missing field or a failed conversion throws here. The inner catch
                            // logs it and moves on to the next record.
                            RowtoInsert.DateAndTime = Convert.ToInt64(item.SubItems.FirstOrDefault(f => f.DataType == DataType.Timestamp).Value);
                            var GpsElement = item.SubItems.FirstOrDefault(f => f.Name == "GpsElement");
                            RowtoInsert.Latitude = Convert.ToDouble(GpsElement.SubItems.FirstOrDefault(f => f.DataType == DataType.Latitude).Value);
                            RowtoInsert.Longitude = Convert.ToDouble(GpsElement.SubItems.FirstOrDefault(f => f.DataType == DataType.Longitude).Value);
                            RowtoInsert.Speed = Convert.ToDouble(GpsElement.SubItems.FirstOrDefault(f => f.DataType == DataType.Speed).Value);
                            RowtoInsert.Angle = Convert.ToInt16(GpsElement.SubItems.FirstOrDefault(f => f.DataType == DataType.Angle).Value);
                            // This is -1 when no active, unexpired device matches. More than one
                            // match throws, and the catch below logs and skips the item.
                            RowtoInsert.DeviceID = context.Devices.SingleOrDefault(a => a.Status == 1 && a.CPUID == IMEIDevise && a.ExpirationDate.CompareTo(dateToodey) > 0)?.DeviceID ?? -1;
                            Log.Info(string.Format("{0:T}, DeviceID:{1} IMEI:{2} {3}", DateTime.Now, RowtoInsert.DeviceID, IMEIDevise, Newtonsoft.Json.JsonConvert.SerializeObject(RowtoInsert)));
                            DevicesLocation.Add(RowtoInsert);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Info(string.Format("{0:T}, Kar-TalveVioCort {1}", DateTime.Now, ex.ToString()));
                    }
                }
                // Rows whose DeviceID is -1 are kept in the list but never inserted. They still
                // count toward the total in the log line below.
                if (DevicesLocation.Any(a => a.DeviceID > -1))
                {
                    context.DeviceLocations.AddRange(DevicesLocation.Where(w => w.DeviceID > -1).ToList());
                }
                // This runs even when nothing was added.
                context.SaveChanges();
                Log.Info(string.Format("{0:T}, Saved Location TalveVioCort. saved {1} from {2}", DateTime.Now, DevicesLocation.Count(a => a.DeviceID > -1), DevicesLocation.Count()));

            }
            catch (System.Exception ex)
            {
                Log.Info(string.Format("{0:T}, Kar-TalveVioCort {1}", DateTime.Now, ex.ToString()));
            }
        }
    }
}
