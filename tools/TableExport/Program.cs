/*
 * Builds one binary file from text tables: each public field of DataSources is filled from its
 * table, row by row through the row type's GetData, and the finished object is serialized with
 * protobuf-net.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;

/// <summary>
/// Reads each table Assets/Tables/&lt;Name&gt;.txt (tab-separated, "//" lines are comments) through
/// DataTable, DataRow and &lt;Name&gt;.GetData, fills DataSources.m_&lt;Name&gt;, and writes it with
/// protobuf-net where StaticProtoDataManager reads it.
/// Usage: TableExport [tablesDir] [outFile]
/// </summary>
public static class TableExport
{
    public static int Main(string[] args)
    {
        // Invariant culture makes culture-sensitive parsing in this process independent of the
        // machine's locale.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        string root = UnityEngine.Application.projectRoot;
        string tables = args.Length > 0 ? args[0] : Path.Combine(root, "Assets", "Tables");
        string outFile = args.Length > 1 ? args[1] : Path.Combine(root, "Assets", "StreamingAssets", "Protos", "DataSources.bytes");

        var sources = new DataSources();
        foreach (FieldInfo field in typeof(DataSources).GetFields())
        {
            // A field typed as a list of Item, for example, gives row type Item and table file
            // Item.txt.
            Type rowType = field.FieldType.GetGenericArguments()[0];
            string file = Path.Combine(tables, rowType.Name + ".txt");
            var list = (IList)Activator.CreateInstance(field.FieldType);
            MethodInfo getData = rowType.GetMethod("GetData", new[] { typeof(DataRow) });
            foreach (DataRow row in new DataTable(File.ReadAllText(file)))
            {
                // Each row gets a fresh instance, so the row type needs a public parameterless
                // constructor; GetData's return value is what gets stored.
                list.Add(getData.Invoke(Activator.CreateInstance(rowType), new object[] { row }));
            }
            field.SetValue(sources, list);
            Console.WriteLine(rowType.Name + ": " + list.Count + " rows");
        }
        // File.Create does not create missing folders, so the output directory is made first.
        Directory.CreateDirectory(Path.GetDirectoryName(outFile));
        using (var stream = File.Create(outFile))
        {
            ProtoBuf.Serializer.Serialize(stream, sources);
        }
        Console.WriteLine("Wrote " + outFile);
        return 0;
    }
}
