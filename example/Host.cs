#:project ../src
// Stands in for SQL Server, which runs on no machine here: each argument is one row of a group, NULL a SQL NULL.
using System.Data.SqlTypes;
using Drarenor.SqlUtils;

var rows = args.Select(a => a == "NULL" ? SqlString.Null : new SqlString(a)).ToArray();
int half = rows.Length / 2;
Strconcat first = new(), second = new();
first.Init();
second.Init();
foreach (var r in rows[..half]) { first.Accumulate(r); }
foreach (var r in rows[half..]) { second.Accumulate(r); }
// As a parallel plan would, ship the second partial group's state and merge it into the first.
var m = new MemoryStream();
second.Write(new BinaryWriter(m));
m.Position = 0;
Strconcat shipped = new();
shipped.Read(new BinaryReader(m));
first.Merge(shipped);
Console.WriteLine(first.Terminate().Value);
