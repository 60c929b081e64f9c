using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Reflection;

namespace FenraNo.Base
{
    /// <summary>
    /// Keeps the field values of a data type under property names: a field m_xName is named Name
    /// (its m_ and type prefix dropped), any other field keeps its name with a capital first letter.
    /// Initialize fills the defaults of a type, Update takes the values of a data object over.
    /// </summary>
    public class SiCDynamicObject : DynamicObject
    {
        // An ExpandoObject, so that a binding path such as Data.SortIndex reads a value by its name.
        private readonly IDictionary<string, object> _values = new ExpandoObject();

        public IDictionary<string, object> Values
        {
            get { return _values; }
        }

        public void Initialize(Type dataType)
        {
            _values.Clear();
            foreach (FieldInfo fi in GetFields(dataType))
            {
                _values[GetPropertyName(fi.Name)] = GetDefaultValue(dataType, fi);
            }
        }

        /// <summary>
        /// Takes the field values of data over and returns the names whose value changed. Nested
        /// infos and lists of them are merged into the values held, other fields are taken when
        /// CalculateUpdateValue allows it.
        /// </summary>
        public List<string> Update(object data)
        {
            List<string> changed = new List<string>();
            if (data == null)
            {
                return changed;
            }
            foreach (FieldInfo fi in GetFields(data.GetType()))
            {
                string name = GetPropertyName(fi.Name);
                object value = fi.GetValue(data);
                object oldValue;
                _values.TryGetValue(name, out oldValue);
                if (HasInnerValue(value))
                {
                    // with nothing held yet there is nothing to merge into
                    if (oldValue != null)
                    {
                        value = UpdateInnerValue(value, oldValue);
                    }
                }
                else if (HasInnerValueList(value))
                {
                    value = UpdateInnerValueList(value, oldValue) ?? value;
                }
                else if (!CalculateUpdateValue(fi, ref value))
                {
                    continue;
                }
                if (!Equals(oldValue, value) || !_values.ContainsKey(name))
                {
                    _values[name] = value;
                    changed.Add(name);
                }
            }
            return changed;
        }

        public object this[string name]
        {
            get
            {
                object value;
                _values.TryGetValue(name, out value);
                return value;
            }
            set { _values[name] = value; }
        }

        /// <summary>
        /// The named value as T, or the default of T if there is none of that type.
        /// </summary>
        public T Get<T>(string name)
        {
            T value;
            TryGetValue(name, out value);
            return value;
        }

        /// <summary>
        /// Sets a flag for each name of the enum type of value: true for the name of value, false
        /// for the others. nameConverter gives the flag name of an enum name; filter, if given,
        /// picks the enum names that get a flag.
        /// </summary>
        public void EnumToFlags(object value, Func<string, string> nameConverter, Func<string, bool> filter)
        {
            if (value == null)
            {
                return;
            }
            string valueName = value.ToString();
            foreach (string name in Enum.GetNames(value.GetType()))
            {
                if (filter == null || filter(name))
                {
                    _values[nameConverter(name)] = name == valueName;
                }
            }
        }

        public bool TryGetValue<T>(string name, out T value)
        {
            object result;
            if (_values.TryGetValue(name, out result) && result is T)
            {
                value = (T)result;
                return true;
            }
            value = default(T);
            return false;
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            return _values.TryGetValue(binder.Name, out result);
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            _values[binder.Name] = value;
            return true;
        }

        public override IEnumerable<string> GetDynamicMemberNames()
        {
            return _values.Keys;
        }

        protected virtual IEnumerable<FieldInfo> GetFields(Type type)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Instance);
        }

        /// <summary>
        /// The fields walked when nested values are merged.
        /// </summary>
        protected virtual IEnumerable<FieldInfo> GetInnerFields(Type type)
        {
            return GetFields(type);
        }

        /// <summary>
        /// Returns false when the field keeps its value; may change the value taken.
        /// </summary>
        protected virtual bool CalculateUpdateValue(FieldInfo fi, ref object value)
        {
            return true;
        }

        protected virtual object GetDefaultValue(Type dataType, FieldInfo fi)
        {
            return fi.FieldType.IsValueType ? Activator.CreateInstance(fi.FieldType) : null;
        }

        protected virtual bool HasInnerValue(object value)
        {
            return false;
        }

        protected virtual bool HasInnerValueList(object value)
        {
            return false;
        }

        protected virtual object UpdateInnerValue(object newValue, object oldValue)
        {
            return newValue;
        }

        protected virtual object UpdateInnerValueList(object newValue, object oldValue)
        {
            return newValue;
        }

        private static string GetPropertyName(string fieldName)
        {
            if (fieldName.StartsWith("m_"))
            {
                int start = 2;
                while (start < fieldName.Length - 1 && char.IsLower(fieldName[start]))
                {
                    start++;
                }
                return fieldName.Substring(start);
            }
            return char.ToUpperInvariant(fieldName[0]) + fieldName.Substring(1);
        }
    }
}
