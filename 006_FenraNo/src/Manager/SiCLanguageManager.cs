using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace FenraNo.Manager
{
    /// <summary>
    /// Translates string IDs through the language resource dictionaries loaded for the running
    /// culture.
    /// </summary>
    public static class SiCLanguageManager
    {
        private static readonly List<ResourceDictionary> _dictionaries = new List<ResourceDictionary>();
        private static CultureInfo _currentCulture = CultureInfo.CurrentUICulture;

        /// <summary>
        /// Raised after <see cref="CurrentCulture"/> changed.
        /// </summary>
        public static event EventHandler<CultureChangeEventArgs> CultureChanged;

        /// <summary>
        /// The running language. Setting another culture raises <see cref="CultureChanged"/>.
        /// </summary>
        public static CultureInfo CurrentCulture
        {
            get { return _currentCulture; }
            set
            {
                if (Equals(_currentCulture, value))
                {
                    return;
                }
                _currentCulture = value;
                CultureChanged?.Invoke(null, new CultureChangeEventArgs(value));
            }
        }

        /// <summary>
        /// Loads the resource dictionary class <paramref name="dictionaryName"/> of the assembly
        /// <paramref name="assemblyName"/>; WPF reads its texts from the satellite assembly of the
        /// running UI culture. As with merged dictionaries, the one added last wins, so the
        /// dictionaries loaded again after a culture change take over.
        /// </summary>
        public static void AddResourceDictionary(string assemblyName, string dictionaryName)
        {
            Type type = Assembly.Load(assemblyName).GetTypes().First(t => t.Name == dictionaryName);
            _dictionaries.Add((ResourceDictionary)Activator.CreateInstance(type));
        }

        /// <summary>
        /// Returns the text of <paramref name="key"/>, or <paramref name="defaultValue"/> if no loaded
        /// dictionary holds it.
        /// </summary>
        public static string TranslateString(string key, string defaultValue)
        {
            for (int i = _dictionaries.Count - 1; i >= 0; i--)
            {
                ResourceDictionary dictionary = _dictionaries[i];
                if (dictionary.Contains(key) && dictionary[key] is string text)
                {
                    return text;
                }
            }
            return defaultValue;
        }
    }
}
