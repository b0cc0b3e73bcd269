/*
 * Splits text on '\n', skips lines that start with "//" and empty lines, and adds each remaining
 * trimmed line as a DataRow.
 */
using System;
using System.Collections.Generic;

public class DataTable : List<DataRow>
{
    public DataTable(string data)
    {
        var lines = data.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            if (!lines[i].StartsWith("//") && !string.IsNullOrEmpty(lines[i]))
            {
                Add(new DataRow(lines[i].Trim()));
            }
        }
    }
}
