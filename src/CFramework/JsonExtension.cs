using LitJson;

namespace CFramework.Json {
    /// <summary>
    /// Teaches the JSON reader the number types the saves hold: JSON keeps whole numbers as int or
    /// long and fractions as double, while the save fields are long and float.
    /// </summary>
    public static class JsonExtension {
        public static void RegisterImporters() {
            JsonMapper.RegisterImporter<int, long>(v => v);
            JsonMapper.RegisterImporter<int, float>(v => v);
            JsonMapper.RegisterImporter<long, float>(v => v);
            JsonMapper.RegisterImporter<double, float>(v => (float)v);
            JsonMapper.RegisterExporter<float>((v, w) => w.Write((double)v));
        }
    }
}
