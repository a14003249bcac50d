using System;

namespace SelreRen.TalveVio.DataParser
{
    /// <summary>Reads the big-endian fields of a packet one after another.</summary>
    public class DataReader
    {
        private readonly byte[] bytes;
        private int offset;

        public DataReader(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public Data ReadData(int size, DataType type)
        {
            if (offset + size > bytes.Length)
                throw new ArgumentOutOfRangeException(nameof(size), "packet ends at byte " + bytes.Length);
            ulong raw = 0;
            for (var i = 0; i < size; i++)
                raw = (raw << 8) | bytes[offset + i];
            var data = new Data(type.ToString()) { DataType = type, ArraySegment = new ArraySegment<byte>(bytes, offset, size) };
            // Coordinates are signed, in units of 1e-7 degree; the rest are unsigned numbers.
            data.Value = type == DataType.Latitude || type == DataType.Longitude ? ((int)raw / 10000000d).ToString() : raw.ToString();
            offset += size;
            return data;
        }
    }
}
