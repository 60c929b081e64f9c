/*
 * Base class for system information queries: a subclass fills _values and _types keyed by property
 * name, and ProcessQuery refreshes them. Callers then read single entries or the whole
 * dictionaries.
 */
using System.Collections.Generic;

namespace SiCommonGUI.Managers.SystemInformation
{
    public abstract class SiCSystemInformationQuery
    {
        protected string[] _properties;
        protected Dictionary<string, string> _values = new Dictionary<string, string>();
        protected Dictionary<string, string> _types = new Dictionary<string, string>();

        public SiCSystemInformationQuery(string[] properties)
        {
            _properties = properties;
        }

        /// <summary>
        /// Returns false, with value null, when the property has no entry yet, for example before
        /// the first ProcessQuery.
        /// </summary>
        public bool GetValue(string property, out string value)
        {
            return _values.TryGetValue(property, out value);
        }

        public bool GetType(string property, out string type)
        {
            return _types.TryGetValue(property, out type);
        }

        /// <summary>
        /// Hands out the live dictionary, so a later ProcessQuery changes what the caller holds.
        /// </summary>
        public Dictionary<string, string> GetValues()
        {
            return _values;
        }

        public Dictionary<string, string> GetTypes()
        {
            return _types;
        }

        /// <summary>
        /// The base version runs no query and returns false.
        /// </summary>
        public virtual bool ProcessQuery()
        {
            return false;
        }
    }
}
