/*
 * Names the packet fields; a value's name becomes the Name of its Data, and only Latitude and
 * Longitude read as signed degrees.
 */
namespace SelreRen.TalveVio.DataParser
{
    /// <summary>The fields of a codec 8 AVL packet.</summary>
    public enum DataType
    {
        Preamble, AvlDataArrayLength, CodecId, AvlDataCount, Crc,
        Timestamp, Priority,
        Longitude, Latitude, Altitude, Angle, Satellites, Speed,
        EventIoId, IoCount, IoCount1B, IoId1B, IoValue1B, IoCount2B, IoId2B, IoValue2B, IoCount4B, IoId4B, IoValue4B, IoCount8B, IoId8B, IoValue8B
    }
}
