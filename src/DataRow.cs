/*
 * Splits one tab-separated text row into cells and hands them out in sequence through a private
 * cursor. Each Pull overload advances the cursor by one cell and converts it. The typed argument
 * only selects the overload, and its value is ignored. Fields must be pulled in column order, and
 * nothing in this class rewinds the cursor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public class DataRow : List<string>
{
    int m_iPullIndex = 0;

    public DataRow(string data) : base(data.Split('\t'))
    { }

    public string Pull()
    {
        // Pulling past the last cell throws, e.g. a fourth Pull on "1\t2\t3".
        return this[m_iPullIndex++];
    }

    public byte Pull(byte t)
    {
        return Convert.ToByte(Pull());
    }

    public float Pull(float t)
    {
        // The invariant culture makes "1.5" parse the same on any device locale.
        return Convert.ToSingle(Pull(), CultureInfo.InvariantCulture);
    }

    public long Pull(long t)
    {
        return Convert.ToInt64(Pull());
    }

    public float[] Pull(float[] t)
    {
        // Array cells are comma-separated, so "1,2.5" gives {1, 2.5}. An empty cell yields one
        // empty string, which float.Parse rejects.
        var s = Pull().Split(',');
        var v = new float[s.Length];
        for (int i = 0; i < s.Length; i++)
        {
            v[i] = float.Parse(s[i], CultureInfo.InvariantCulture);
        }
        return v;
    }

    public int[] Pull(int[] t)
    {
        var s = Pull().Split(',');
        var v = new int[s.Length];
        for (int i = 0; i < s.Length; i++)
        {
            v[i] = int.Parse(s[i]);
        }
        return v;
    }

    public string[] Pull(string[] t)
    {
        return Pull().Split(',');
    }

    public bool Pull(bool t)
    {
        // Pull(1) goes through the int overload, so the cell must be numeric: "0" gives false, "2"
        // gives true, and "true" throws.
        return Convert.ToBoolean(Pull(1));
    }

    public int Pull(int t)
    {
        return Convert.ToInt32(Pull());
    }

    public Enum Pull(Enum t)
    {
        // Enum.Parse accepts a member name or a numeric string. t must be non-null so its type can
        // be read.
        return (Enum)Enum.Parse(t.GetType(), Pull());
    }
}
