// Stand-in for SQL Server (SQLite through Mono.Data.Sqlite): hands EF each value in the CLR type SqlDataReader would.
using System;
using System.Collections;
using System.Data.Common;
using System.Globalization;

namespace SelreRen.Stubs.SqlServerStandIn
{
    /// <summary>SQLite gives Int64, Double or String for computed columns (COUNT, CASE, CAST, an INTEGER PRIMARY KEY);
    /// EF reads with GetInt32, GetBoolean, GetDecimal... and so gets them converted. A time (SQL Server's time) reads as TimeSpan.</summary>
    class StandInReader : DbDataReader
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        readonly DbDataReader r;
        readonly bool timeText;   // the command had convert(time, ...): its text values are times

        public StandInReader(DbDataReader reader, bool timeText) { r = reader; this.timeText = timeText; }

        public override object GetValue(int i)
        {
            var v = r.GetValue(i);
            if (v is string s && (timeText || string.Equals(r.GetDataTypeName(i), "time", StringComparison.OrdinalIgnoreCase)))
                return TimeSpan.Parse(s, Inv);
            return v;
        }

        public override bool GetBoolean(int i) => Convert.ToBoolean(GetValue(i), Inv);
        public override byte GetByte(int i) => Convert.ToByte(GetValue(i), Inv);
        public override short GetInt16(int i) => Convert.ToInt16(GetValue(i), Inv);
        public override int GetInt32(int i) => Convert.ToInt32(GetValue(i), Inv);
        public override long GetInt64(int i) => Convert.ToInt64(GetValue(i), Inv);
        public override float GetFloat(int i) => Convert.ToSingle(GetValue(i), Inv);
        public override double GetDouble(int i) => Convert.ToDouble(GetValue(i), Inv);
        public override decimal GetDecimal(int i) => Convert.ToDecimal(GetValue(i), Inv);
        public override DateTime GetDateTime(int i) => Convert.ToDateTime(GetValue(i), Inv);
        public override Guid GetGuid(int i) { var v = GetValue(i); return v is Guid g ? g : new Guid(v.ToString()); }
        // As SqlDataReader: a number is not a string (EF's SqlQuery<string> over a float throws, on SQL Server too).
        public override string GetString(int i) => GetValue(i) is string s ? s : throw new InvalidCastException(
            "Unable to cast object of type '" + GetValue(i).GetType() + "' to type 'System.String'.");
        public override char GetChar(int i) => GetString(i)[0];

        public override bool IsDBNull(int i) => r.IsDBNull(i);
        public override int GetValues(object[] values) { int n = Math.Min(values.Length, FieldCount); for (int i = 0; i < n; i++) values[i] = GetValue(i); return n; }
        public override object this[int i] => GetValue(i);
        public override object this[string name] => GetValue(GetOrdinal(name));
        public override long GetBytes(int i, long offset, byte[] buffer, int bufferOffset, int length) => r.GetBytes(i, offset, buffer, bufferOffset, length);
        public override long GetChars(int i, long offset, char[] buffer, int bufferOffset, int length) => r.GetChars(i, offset, buffer, bufferOffset, length);
        public override string GetDataTypeName(int i) => r.GetDataTypeName(i);
        public override Type GetFieldType(int i) => r.GetFieldType(i);
        public override string GetName(int i) => r.GetName(i);
        public override int GetOrdinal(string name) => r.GetOrdinal(name);
        public override int FieldCount => r.FieldCount;
        public override bool HasRows => r.HasRows;
        public override bool IsClosed => r.IsClosed;
        public override int RecordsAffected => r.RecordsAffected;
        public override int Depth => r.Depth;
        public override bool NextResult() => r.NextResult();
        public override bool Read() => r.Read();
        public override void Close() => r.Close();
        public override IEnumerator GetEnumerator() => ((IEnumerable)r).GetEnumerator();
        protected override void Dispose(bool disposing) { if (disposing) r.Dispose(); base.Dispose(disposing); }
    }
}
