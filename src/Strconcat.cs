/*
 * Concatenates a group's non-null strings as a SQL Server CLR aggregate, separated by ", ". The
 * server calls Init, Accumulate per row, Merge to fold in partial results, then Terminate, and may
 * persist state between calls through Write and Read.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Microsoft.SqlServer.Server;

namespace Drarenor.SqlUtils {

    /// <summary>
    /// Serialized state may grow to 2 GB, so large groups don't make the query fail.
    /// </summary>
    [Serializable]
    [SqlUserDefinedAggregate(Format.UserDefined /* binary serialized */, MaxByteSize = -1)]
    [SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes", Justification = "this isn't a normal type; its for use in SQL server only.")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Strconcat", Justification = "matching naming of SQL built in functions")]
    public struct Strconcat : IBinarySerialize {

        private List<string> _values;

        public void Read(BinaryReader r) {
            int n = r.ReadInt32();
            _values = new List<string>(n);
            for (int i = 0; i < n; i++) { _values.Add(r.ReadString()); }
        }

        /// <summary>
        /// Writes a count then each length-prefixed string; Read must consume the same layout.
        /// </summary>
        public void Write(BinaryWriter w) { w.Write(_values.Count); foreach (string s in _values) { w.Write(s); } }

        public void Init() { _values = new List<string>(); }

        public void Accumulate(SqlString value) {
            // NULLs add nothing, so 'a', NULL, 'b' yields "a, b".
            if (value.IsNull) { return; }
            _values.Add(value.Value);
        }

        public void Merge(Strconcat value) { _values.AddRange(value._values.ToArray()); }

        /// <summary>
        /// An empty group yields an empty string, not NULL.
        /// </summary>
        public SqlString Terminate() { return new SqlString(string.Join(", ", _values.ToArray())); }

    }

}
