using System;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Engine
{
    /// <summary>
    /// Keeps one object per file, as JSON, in an Exterminator folder under the user's local
    /// application data (on Linux $XDG_DATA_HOME, else ~/.local/share).
    /// </summary>
    internal static class SaveFile
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };

        private static string PathOf(object data)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "Exterminator", data.GetType().Name + ".json");
        }

        public static void Write(object data)
        {
            string path = PathOf(data);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(data, data.GetType(), options));
        }

        /// <summary>
        /// Copies the saved values into target. Without a saved file target keeps its values.
        /// </summary>
        public static void Read(object target)
        {
            string path = PathOf(target);
            if (!File.Exists(path))
                return;
            object saved = JsonSerializer.Deserialize(File.ReadAllText(path), target.GetType(), options);
            foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (!field.IsDefined(typeof(JsonIgnoreAttribute)))
                    field.SetValue(target, field.GetValue(saved));
        }
    }
}
