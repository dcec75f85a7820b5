// Stand-in for the Windows Phone SDK: IsolatedStorageSettings, whose values (int arrays) Save
// writes to a file beside the program and the first read of ApplicationSettings loads again.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace System.IO.IsolatedStorage
{
    public class IsolatedStorageSettings
    {
        private static readonly string FileName = Path.Combine(AppContext.BaseDirectory, "ApplicationSettings.json");

        private static IsolatedStorageSettings applicationSettings;

        private Dictionary<string, object> values = new Dictionary<string, object>();

        public static IsolatedStorageSettings ApplicationSettings
        {
            get
            {
                if (applicationSettings == null)
                {
                    applicationSettings = new IsolatedStorageSettings();
                    if (File.Exists(FileName))
                    {
                        // Every value is read back as an int array, so only int arrays survive a
                        // reload here, unlike the SDK class, which keeps any serializable value.
                        foreach (KeyValuePair<string, int[]> pair in JsonSerializer.Deserialize<Dictionary<string, int[]>>(File.ReadAllText(FileName)))
                        {
                            applicationSettings.values[pair.Key] = pair.Value;
                        }
                    }
                }
                return applicationSettings;
            }
        }

        public object this[string key]
        {
            get { return values[key]; }
            set { values[key] = value; }
        }

        public bool Contains(string key)
        {
            return values.ContainsKey(key);
        }

        public void Save()
        {
            File.WriteAllText(FileName, JsonSerializer.Serialize(values));
        }
    }
}
