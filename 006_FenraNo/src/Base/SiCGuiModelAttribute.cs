using System;

namespace FenraNo.Base
{
    /// <summary>
    /// Gives the default of a field (or a field type) in a GUI model: an instance of the type
    /// TypeOrName (a Type or a type name), or of the type converter it names, made from Parameter
    /// if one is given.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum, AllowMultiple = false)]
    public class SiCGuiModelAttribute : Attribute
    {
        public SiCGuiModelAttribute(object typeOrName)
            : this(typeOrName, null)
        {
        }

        public SiCGuiModelAttribute(object typeOrName, object parameter)
        {
            TypeOrName = typeOrName;
            Parameter = parameter;
        }

        public object TypeOrName { get; private set; }

        public object Parameter { get; private set; }
    }
}
