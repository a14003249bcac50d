/*
 * Decodes one codec 8 AVL record from a DataReader shared with the caller, in the codec's field
 * order: timestamp and priority, six GPS fields, then the IO element in groups of 1-, 2-, 4- and
 * 8-byte values. All reading happens in the constructor, which moves the reader past this record,
 * and the results land in three public lists.
 */
using System;
using System.Collections.Generic;

namespace SelreRen.TalveVio.DataParser
{
    /// <summary>Reads one AVL record of codec 8: timestamp and priority, GPS element, IO element.</summary>
    public class PacketDecoder
    {
        public List<Data> AvlItems = new List<Data>();
        public List<Data> GpsElementSubItems = new List<Data>();
        public List<Data> IoElementSubItems = new List<Data>();

        public PacketDecoder(DataReader reader, string codecId)
        {
            // codecId is compared as text, so only the exact string "8" passes, which is what
            // DataReader writes for a CodecId byte of 8.
            if (codecId != "8")
                throw new NotSupportedException("codec " + codecId);
            AvlItems.Add(reader.ReadData(8, DataType.Timestamp));
            AvlItems.Add(reader.ReadData(1, DataType.Priority));

            GpsElementSubItems.Add(reader.ReadData(4, DataType.Longitude));
            GpsElementSubItems.Add(reader.ReadData(4, DataType.Latitude));
            GpsElementSubItems.Add(reader.ReadData(2, DataType.Altitude));
            GpsElementSubItems.Add(reader.ReadData(2, DataType.Angle));
            GpsElementSubItems.Add(reader.ReadData(1, DataType.Satellites));
            GpsElementSubItems.Add(reader.ReadData(2, DataType.Speed));

            IoElementSubItems.Add(reader.ReadData(1, DataType.EventIoId));
            IoElementSubItems.Add(reader.ReadData(1, DataType.IoCount));
            ReadIoGroup(reader, 1, DataType.IoCount1B, DataType.IoId1B, DataType.IoValue1B);
            ReadIoGroup(reader, 2, DataType.IoCount2B, DataType.IoId2B, DataType.IoValue2B);
            ReadIoGroup(reader, 4, DataType.IoCount4B, DataType.IoId4B, DataType.IoValue4B);
            ReadIoGroup(reader, 8, DataType.IoCount8B, DataType.IoId8B, DataType.IoValue8B);
        }

        private void ReadIoGroup(DataReader reader, int size, DataType countType, DataType idType, DataType valueType)
        {
            var count = reader.ReadData(1, countType);
            IoElementSubItems.Add(count);
            // A count of 0 reads no pairs. For example, a count of 3 in the 2-byte group reads 3
            // id-value pairs of 1 + 2 bytes, 9 bytes in all; a count larger than the bytes left
            // ends in DataReader's ArgumentOutOfRangeException.
            for (var i = 0; i < int.Parse(count.Value); i++)
            {
                IoElementSubItems.Add(reader.ReadData(1, idType));
                IoElementSubItems.Add(reader.ReadData(size, valueType));
            }
        }
    }
}
