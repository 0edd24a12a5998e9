/*
 * Every get reads and parses the whole file anew, and every set reads it, changes one value and
 * rewrites it, both under one lock within the process. There is no cache, so a value written
 * through one property is seen by the next read of any other. A missing file reads as all values
 * null.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace DormeNia.Models
{
    /// <summary>
    /// The app's settings, kept across restarts in one JSON file in the app's local data folder.
    /// </summary>
    public static class Settings
    {
        class Values
        {
            public string ServerAddress { get; set; }
            public string TokenStr { get; set; }
            public User AuthorizedUser { get; set; }
        }

        static readonly object gate = new object();

        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DormeNia", "settings.json");

        public static string ServerAddress { get => Load().ServerAddress; set => Change(v => v.ServerAddress = value); }

        public static string TokenStr { get => Load().TokenStr; set => Change(v => v.TokenStr = value); }

        public static User AuthorizedUser { get => Load().AuthorizedUser; set => Change(v => v.AuthorizedUser = value); }

        static Values Load()
        {
            lock (gate)
                return File.Exists(FilePath) ? JsonConvert.DeserializeObject<Values>(File.ReadAllText(FilePath)) : new Values();
        }

        static void Change(Action<Values> change)
        {
            lock (gate)
            {
                // Loading again inside the lock keeps the other two values, so setting TokenStr
                // does not wipe ServerAddress; Load takes the same lock again, which a C# lock
                // allows on the same thread.
                var values = Load();
                change(values);
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
            }
        }
    }
}
