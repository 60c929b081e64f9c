using System;

namespace FenraNo.Base
{
    /// <summary>
    /// Marks a field (or a field type) of a data object whose value Value a GUI model does not
    /// take over, so the field keeps the value it has.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum, AllowMultiple = false)]
    public class SiCIgnoreValueAttribute : Attribute
    {
        public SiCIgnoreValueAttribute(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }
}
