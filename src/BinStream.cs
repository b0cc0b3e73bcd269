/*
 * Encodes primitives into byte arrays and decodes them from the front of a List<byte> buffer,
 * using up the bytes it reads. Each Get method reads at index 0 with BitConverter and then removes
 * exactly the bytes it used. A series of calls must therefore follow the order and widths in which
 * the GetBytes overloads wrote the values. Strings have a fixed width: GetBytes(string, int) pads
 * with zeros, and GetString reads the same width back.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class BinStream
{
    public static bool GetBool(List<byte> _lst)
    {
        var ret = BitConverter.ToBoolean(_lst.ToArray(), 0);
        // BitConverter.ToBoolean treats any nonzero byte as true, and only one byte is consumed.
        _lst.RemoveRange(0, 1);

        return ret;
    }

    public static int GetInt32(List<byte> _lst)
    {
        // Throws if fewer than 4 bytes remain. The list is then unchanged, because the removal
        // comes after the read.
        var ret = BitConverter.ToInt32(_lst.ToArray(), 0);
        _lst.RemoveRange(0, 4);

        return ret;
    }

    public static uint GetUInt32(List<byte> _lst)
    {
        var ret = BitConverter.ToUInt32(_lst.ToArray(), 0);
        _lst.RemoveRange(0, 4);

        return ret;
    }

    public static Int16 GetInt16(List<byte> _lst)
    {
        var ret = BitConverter.ToInt16(_lst.ToArray(), 0);
        _lst.RemoveRange(0, 2);

        return ret;
    }

    public static UInt16 GetUInt16(List<byte> _lst)
    {
        var ret = BitConverter.ToUInt16(_lst.ToArray(), 0);
        _lst.RemoveRange(0, 2);

        return ret;
    }

    public static Int64 GetInt64(List<byte> _lst)
    {
        var ret = BitConverter.ToInt64(_lst.ToArray(), 0);
        _lst.RemoveRange(0, 8);

        return ret;
    }

    public static UInt64 GetUInt64(List<byte> _lst)
    {
        var ret = BitConverter.ToUInt64(_lst.ToArray(), 0);
        _lst.RemoveRange(0, 8);

        return ret;
    }

    public static byte GetByte(List<byte> _lst)
    {
        var ret = _lst[0];
        _lst.RemoveRange(0, 1);

        return ret;
    }

    public static String GetString(List<byte> _lst, int _len)
    {
        // Reads exactly _len bytes and drops the zero padding that GetBytes(string, int) adds.
        var bRet = _lst.GetRange(0, _len).ToArray();
        string sRet = Encoding.UTF8.GetString(bRet);
        _lst.RemoveRange(0, _len);

        // Example with _len 8: "abc" followed by five zero bytes decodes to "abc"; Trim also
        // strips surrounding whitespace.
        return sRet.TrimEnd('\0').Trim();
    }
    public static byte[] GetBytes(String s, int _len)
    {
        byte[] b = new byte[_len];

        byte[] byCh = Encoding.UTF8.GetBytes(s);
        // Shorter text leaves trailing zero bytes. Text whose UTF-8 form is longer than _len makes
        // Array.Copy throw.
        Array.Copy(byCh, b, byCh.Length);

        return b;
    }

    public static byte[] GetBytes(UInt64 t)
    {
        // Byte order follows BitConverter.IsLittleEndian, the same order the Get readers use.
        return BitConverter.GetBytes(t);
    }

    public static byte[] GetBytes(Int64 t)
    {
        return BitConverter.GetBytes(t);
    }

    public static byte[] GetBytes(UInt16 t)
    {
        return BitConverter.GetBytes(t);
    }

    public static byte[] GetBytes(Int16 t)
    {
        return BitConverter.GetBytes(t);
    }

    public static byte[] GetBytes(Int32 t)
    {
        return BitConverter.GetBytes(t);
    }

    public static byte[] GetBytes(UInt32 t)
    {
        return BitConverter.GetBytes(t);
    }

    public static byte[] GetBytes(bool t)
    {
        return BitConverter.GetBytes(t);
    }
}
