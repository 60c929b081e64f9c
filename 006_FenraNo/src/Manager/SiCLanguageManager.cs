using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;

namespace FenraNo.Manager
{
    /// <summary>
    /// Translates string IDs through the language resource dictionaries loaded for the running
    /// culture.
    /// </summary>
    public static class SiCLanguageManager
    {
        private static readonly List<Type> _dictionaryTypes = new List<Type>();
        private static List<IDictionary> _dictionaries = new List<IDictionary>();
        private static CultureInfo _currentCulture = CultureInfo.CurrentUICulture;

        /// <summary>
        /// Raised after <see cref="CurrentCulture"/> changed.
        /// </summary>
        public static event EventHandler<CultureChangeEventArgs> CultureChanged;

        /// <summary>
        /// The running language. Setting another culture makes it the UI culture, loads the
        /// dictionaries again in it and raises <see cref="CultureChanged"/>.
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
                Thread.CurrentThread.CurrentUICulture = value;
                CultureInfo.DefaultThreadCurrentUICulture = value;
                _dictionaries = _dictionaryTypes.Select(CreateDictionary).ToList();
                CultureChanged?.Invoke(null, new CultureChangeEventArgs(value));
            }
        }

        /// <summary>
        /// The cultures the program ships texts for: those with a satellite folder beside the
        /// program, and the running one.
        /// </summary>
        public static IEnumerable<CultureInfo> AvailabileCultures
        {
            get
            {
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                return CultureInfo.GetCultures(CultureTypes.AllCultures)
                    .Where(culture => culture.Name.Length > 0 && Directory.Exists(Path.Combine(baseDirectory, culture.Name)))
                    .Union(new[] { _currentCulture });
            }
        }

        /// <summary>
        /// Starts with the culture of the given name; with none, with the running UI culture.
        /// </summary>
        public static void Init(string cultureName)
        {
            CurrentCulture = string.IsNullOrEmpty(cultureName) ? CultureInfo.CurrentUICulture : new CultureInfo(cultureName);
        }

        /// <summary>
        /// Loads the resource dictionary class <paramref name="dictionaryName"/> of the assembly
        /// <paramref name="assemblyName"/>; WPF reads its texts from the satellite assembly of the
        /// running UI culture. As with merged dictionaries, the one added last wins.
        /// </summary>
        public static void AddResourceDictionary(string assemblyName, string dictionaryName)
        {
            Type type = Assembly.Load(assemblyName).GetTypes().First(t => t.Name == dictionaryName);
            _dictionaryTypes.Add(type);
            _dictionaries.Add(CreateDictionary(type));
        }

        /// <summary>
        /// Returns the text of <paramref name="key"/>, or null if no loaded dictionary holds it.
        /// </summary>
        public static string TranslateString(string key)
        {
            return TranslateString(key, null);
        }

        /// <summary>
        /// Returns the text of <paramref name="key"/>, or <paramref name="defaultValue"/> if no loaded
        /// dictionary holds it.
        /// </summary>
        public static string TranslateString(string key, string defaultValue)
        {
            for (int i = _dictionaries.Count - 1; i >= 0; i--)
            {
                IDictionary dictionary = _dictionaries[i];
                if (dictionary.Contains(key) && dictionary[key] is string text)
                {
                    return text;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Sets <paramref name="property"/> of <paramref name="target"/> to the text of
        /// <paramref name="key"/>, now and after each culture change. Returns false, and sets
        /// nothing, if no loaded dictionary holds the key.
        /// </summary>
        public static bool BindDependencyProperty(string key, DependencyObject target, DependencyProperty property)
        {
            string text = TranslateString(key);
            if (text == null)
            {
                return false;
            }
            target.SetValue(property, text);
            WeakReference weakTarget = new WeakReference(target);
            EventHandler<CultureChangeEventArgs> handler = null;
            handler = (sender, e) =>
            {
                if (weakTarget.Target is DependencyObject alive)
                {
                    alive.SetValue(property, TranslateString(key) ?? text);
                }
                else
                {
                    CultureChanged -= handler;
                }
            };
            CultureChanged += handler;
            return true;
        }

        private static IDictionary CreateDictionary(Type type)
        {
            return (IDictionary)Activator.CreateInstance(type);
        }
    }
}
