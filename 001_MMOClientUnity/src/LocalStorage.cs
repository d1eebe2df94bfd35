/*
 * Saves values between runs as JSON text, one file per name in the folder given at construction.
 * Loading a name with no file returns a default, and saving creates the folder first.
 */
using System.IO;
using System.Text.Json;

namespace MMO.Client.Unity
{
    /// <summary>
    /// Keeps each value as JSON in a file of its own, named after the value, in one folder.
    /// </summary>
    public class LocalStorage : ILocalStorage
    {
        /// <summary>
        /// IncludeFields lets types that keep their data in public fields round-trip, not only
        /// types with properties.
        /// </summary>
        private static readonly JsonSerializerOptions s_options = new JsonSerializerOptions() { IncludeFields = true };
        private readonly string m_folder;

        public LocalStorage(string folder)
        {
            m_folder = folder;
        }

        public T LoadStruct<T>(string name)
        {
            // With no file, the result is default(T), for example 0 for int or null for a class.
            return LoadStruct(name, default(T));
        }

        public T LoadStruct<T>(string name, T defaultValue)
        {
            string path = Path.Combine(m_folder, name);
            if (!File.Exists(path))
                return defaultValue;
            return JsonSerializer.Deserialize<T>(File.ReadAllText(path), s_options);
        }

        public void SaveStruct<T>(string name, T value)
        {
            // CreateDirectory does nothing when the folder already exists, so the first save on a
            // fresh machine works.
            Directory.CreateDirectory(m_folder);
            File.WriteAllText(Path.Combine(m_folder, name), JsonSerializer.Serialize(value, s_options));
        }
    }
}
