using UnityEngine;
using LitJson;

namespace CFramework {
    /// <summary>
    /// Keeps each save as JSON text in PlayerPrefs under its key.
    /// </summary>
    public static class PlayerPrefsHelper {
        public static void SetData<T>(string key, T data) {
            PlayerPrefs.SetString(key, JsonMapper.ToJson(data));
        }

        /// <summary>
        /// Returns a new object on each call, or the type's default when the key is absent.
        /// </summary>
        public static T GetData<T>(string key) {
            if (!PlayerPrefs.HasKey(key)) {
                return default(T);
            }
            return JsonMapper.ToObject<T>(PlayerPrefs.GetString(key));
        }

        public static bool IsExists(string key) {
            return PlayerPrefs.HasKey(key);
        }

        public static void DeleteAll() {
            PlayerPrefs.DeleteAll();
        }
    }
}
