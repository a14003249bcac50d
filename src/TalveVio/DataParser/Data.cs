using System;

namespace SelreRen.TalveVio.DataParser
{
    /// <summary>One named part of a packet: its bytes, its value as text and the parts it holds.</summary>
    public class Data
    {
        public Data(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public DataType DataType { get; set; }
        public string Value { get; set; }
        public ArraySegment<byte> ArraySegment { get; set; }
        public Data[] SubItems { get; set; }
    }
}
