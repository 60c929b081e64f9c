using System;

namespace FenraNo.Base
{
    /// <summary>
    /// Marks a class written by a code generator: the generator and how it supports binding.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class SiGeneratedClassAttribute : Attribute
    {
        public SiGeneratedClassAttribute(string generator, SiBindSupportMode bindSupportMode)
        {
            Generator = generator;
            BindSupportMode = bindSupportMode;
        }

        public string Generator { get; private set; }

        public SiBindSupportMode BindSupportMode { get; private set; }
    }
}
