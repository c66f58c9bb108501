/*
 * Tests build groups via Group, which calls Init and then Accumulate per value, mapping null to
 * SqlString.Null, and expect Terminate to give comma-joined text after accumulation, after Merge,
 * and after a Write/Read round trip.
 */
using System.Data.SqlTypes;
using System.IO;
using Drarenor.SqlUtils;
using Xunit;

public class StrconcatTests {

    static Strconcat Group(params string[] values) {
        var s = new Strconcat();
        s.Init();
        foreach (string v in values) { s.Accumulate(v == null ? SqlString.Null : new SqlString(v)); }
        return s;
    }

    [Fact]
    public void JoinsInOrderSkippingNull() { Assert.Equal("a, b, c", Group("a", null, "b", "c").Terminate().Value); }

    [Fact]
    public void NoRowsGivesEmptyString() { Assert.Equal("", Group().Terminate().Value); }

    [Fact]
    public void MergeAppendsPartialGroup() {
        var s = Group("a");
        s.Merge(Group("b", "c"));
        Assert.Equal("a, b, c", s.Terminate().Value);
    }

    [Fact]
    public void WriteThenReadKeepsValues() {
        var m = new MemoryStream();
        Group("a", "b").Write(new BinaryWriter(m));
        // Rewind the stream so Read starts at the first written byte.
        m.Position = 0;
        var s = new Strconcat();
        s.Read(new BinaryReader(m));
        Assert.Equal("a, b", s.Terminate().Value);
    }

}
