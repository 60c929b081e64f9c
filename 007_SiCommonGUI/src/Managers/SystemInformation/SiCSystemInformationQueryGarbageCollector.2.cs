/*
 * Reports the managed heap size as a single property, ManagedMemory, typed SInt64 and re-read on
 * each ProcessQuery call.
 */
using System.Management;

namespace SiCommonGUI.Managers.SystemInformation
{
  class SiCSystemInformationQueryGarbageCollector : SiCSystemInformationQuery
  {
    private const string _totalMemoryPropertyName = "ManagedMemory";

    public SiCSystemInformationQueryGarbageCollector()
      : base(new string[0])
    {
      _types.Add(_totalMemoryPropertyName, CimType.SInt64.ToString());
    }

    public override bool ProcessQuery()
    {
      _values.Clear();
      // GetTotalMemory(false) does not force a collection first, so the value can include
      // unreachable objects.
      _values.Add(_totalMemoryPropertyName, System.GC.GetTotalMemory(false).ToString());
      return true;
    }
  }
}
