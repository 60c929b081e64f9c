/*
 * Creates the query variants: WMI queries on the Win32_Process row of the current process or on
 * the Win32_OperatingSystem table, and queries backed by the process, performance counters,
 * kernel32 and the garbage collector.
 */
using System.Management;

namespace SiCommonGUI.Managers.SystemInformation
{
  public abstract class SiCSystemInformationQueryFactory
  {
    public enum SystemTable
    {
      Win32_Process,
      Win32_OperatingSystem
    }

    public static SiCSystemInformationQuery CreateWmiWin32ProcessQuery(string[] properties)
    {
      // The enum name is used verbatim as the WMI class name, and the filter limits rows to the
      // current process id, e.g. "WHERE ProcessId = 1234".
      return new SiCSystemInformationQueryWmi(SystemTable.Win32_Process.ToString(), properties, "WHERE ProcessId = " + System.Diagnostics.Process.GetCurrentProcess().Id.ToString());
    }

    public static SiCSystemInformationQuery CreateWmiWin32OperatingSystem(string[] properties)
    {
      // The empty filter adds no WHERE clause, so every row of the table is queried.
      return new SiCSystemInformationQueryWmi(SystemTable.Win32_OperatingSystem.ToString(), properties, "");
    }

    public static SiCSystemInformationQuery CreateSystemProcess()
    {
      return new SiCSystemInformationQueryProcess(System.Diagnostics.Process.GetCurrentProcess());
    }

    public static SiCSystemInformationQuery CreateSystemPerfCounter()
    {
      return new SiCSystemInformationQueryPerfCounter();
    }

    public static SiCSystemInformationQuery CreateSystemKernel32()
    {
      return new SiCSystemInformationQueryKernel32();
    }

    public static SiCSystemInformationQuery CreateGarbageCollector()
    {
      return new SiCSystemInformationQueryGarbageCollector();
    }
  }
}
