/*
 * Checks the two low-level readers. DataTable turns tab-separated text into rows, and each row
 * hands out its columns in order, typed by the default passed to Pull. BinStream's GetBytes
 * outputs are appended to one byte list, and the matching Get calls consume them from its front.
 */
using System.Collections.Generic;
using System.Globalization;
using Xunit;

// Jobs 25 (table readers) and 31 (binary stream helpers), through the first commit's classes.
public class DataReadersTests
{
    [Fact]
    public void DataTableSkipsCommentAndEmptyLinesAndRowsPullColumnsInOrder()
    {
        // The tables write decimals with a point, whatever the device's language.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // German writes decimals with a comma, so the 1.5 and 0.5 asserts below pass only if
        // parsing ignores the thread's culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            // The // line and the empty line are dropped, leaving the rows for 3 and 4, so Count
            // is 2.
            var table = new DataTable("// id\tname\tlv\n\n3\tBakery\t1.5\t4,5,6\ta,b\t1\t0.5,2\n4\tFish\t2\t7\tc\t0\n");

            Assert.Equal(2, table.Count);
            DataRow row = table[0];
            Assert.Equal(3, row.Pull(1));
            Assert.Equal("Bakery", row.Pull());
            Assert.Equal(1.5f, row.Pull(1f));
            Assert.Equal(new[] { 4, 5, 6 }, row.Pull(new int[0]));
            Assert.Equal(new[] { "a", "b" }, row.Pull(new string[0]));
            Assert.True(row.Pull(true));
            Assert.Equal(new[] { 0.5f, 2f }, row.Pull(new float[0]));
            Assert.Equal(4, table[1].Pull(1));
            Assert.Equal("Fish", table[1].Pull());
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void BinStreamReadsBackValuesInTheOrderWritten()
    {
        var bytes = new List<byte>();
        bytes.AddRange(BinStream.GetBytes(true));
        bytes.AddRange(BinStream.GetBytes(-12345));
        bytes.AddRange(BinStream.GetBytes((ushort)65000));
        bytes.AddRange(BinStream.GetBytes(long.MaxValue));
        bytes.AddRange(BinStream.GetBytes("town", 8));
        bytes.Add(7);

        Assert.True(BinStream.GetBool(bytes));
        Assert.Equal(-12345, BinStream.GetInt32(bytes));
        Assert.Equal((ushort)65000, BinStream.GetUInt16(bytes));
        Assert.Equal(long.MaxValue, BinStream.GetInt64(bytes));
        Assert.Equal("town", BinStream.GetString(bytes, 8));
        Assert.Equal(7, BinStream.GetByte(bytes));
        // The empty list shows that each Get removed exactly the bytes its GetBytes added, the
        // string at its fixed width of 8.
        Assert.Empty(bytes);
    }
}
