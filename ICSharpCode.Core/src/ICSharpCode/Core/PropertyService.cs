/*
 * Holds program settings in a static in-memory dictionary that overrides the appSettings of the
 * .config file, and raises PropertyChanged when Set changes a key's effective value.
 * InitializeService only records the config and data directories; nothing is loaded from them or
 * saved to them here. IPropertyService and PropertyChangedEventArgs describe the same settings and
 * change notice for other code.
 */
using System;
using System.Collections.Generic;
using System.Configuration;

namespace ICSharpCode.Core
{
    public interface IPropertyService
    {
        bool Initialized { get; }

        string ConfigDirectory { get; }

        string DataDirectory { get; }

        event Action<object, PropertyChangedEventArgs> PropertyChanged;
    }

    public class PropertyChangedEventArgs : EventArgs
    {
        public PropertyChangedEventArgs(string key, string oldValue, string newValue)
        {
            Key = key;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public string Key { get; private set; }

        public string OldValue { get; private set; }

        public string NewValue { get; private set; }
    }

    /// <summary>
    /// The program's settings: values set while running, else the appSettings of the
    /// program's .config file, else the given default.
    /// </summary>
    public static class PropertyService
    {
        static readonly Dictionary<string, string> properties = new Dictionary<string, string>();

        public static string ConfigDirectory { get; private set; }

        public static string DataDirectory { get; private set; }

        public static event EventHandler<PropertyChangedEventArgs> PropertyChanged;

        /// <summary>
        /// Stores both paths as given; neither directory is checked or created.
        /// </summary>
        public static void InitializeService(string configDirectory, string dataDirectory)
        {
            ConfigDirectory = configDirectory;
            DataDirectory = dataDirectory;
        }

        public static string Get(string key, string defaultValue)
        {
            string value;
            // A key that was set to null is found here and returns null, not the default.
            if (properties.TryGetValue(key, out value))
            {
                return value;
            }
            return ConfigurationManager.AppSettings[key] ?? defaultValue;
        }

        public static void Set(string key, string value)
        {
            // The old value is the effective one, including appSettings. If the config file holds
            // "A", Set(key, "A") stores the entry but raises nothing, while Set(key, "B") reports
            // old "A" and new "B".
            string oldValue = Get(key, null);
            properties[key] = value;
            if (PropertyChanged != null && oldValue != value)
            {
                // The sender is null because the class is static.
                PropertyChanged(null, new PropertyChangedEventArgs(key, oldValue, value));
            }
        }
    }
}
