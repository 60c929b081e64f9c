/*
 * Reports the managed heap size as one property, typed as a CIM signed 64-bit integer. Each
 * ProcessQuery replaces the value with GC.GetTotalMemory(false), which does not force a
 * collection.
 */
using System;
using System.Management;

namespace SiCommonGUI.Managers.SystemInformation
{
    internal class SiCSystemInformationQueryGarbageCollector : SiCSystemInformationQuery
    {
        private const string _totalMemoryPropertyName = "ManagedMemory";
        /// <summary>
        /// The property list is empty because the only property name is fixed in this class.
        /// </summary>
        public SiCSystemInformationQueryGarbageCollector() : base(new string[] {}) 
        {
            _types.Add(_totalMemoryPropertyName, CimType.SInt64.ToString());
        }

        public override bool ProcessQuery()
        {
            _values.Clear();
            _values.Add(_totalMemoryPropertyName, GC.GetTotalMemory(false).ToString());
            return true;
        }
    }
}
