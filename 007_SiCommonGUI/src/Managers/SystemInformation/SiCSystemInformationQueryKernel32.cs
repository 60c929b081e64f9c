/*
 * Gathers memory and system counters from two kernel32 calls and from the current process, and
 * stores them in the base class's value and type dictionaries, both keyed by name. ProcessQuery
 * replaces both dictionaries on each call. It fills the native structs after setting their size
 * fields, then converts the page counts of the performance data into bytes. Every entry goes
 * through Add, which stores the value as decimal text and its type as the UInt64 name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Runtime.InteropServices;


namespace SiCommonGUI.Managers.SystemInformation
{
    /// <summary>
    /// System information query class based on the memory and performance functions of kernel32
    /// (GlobalMemoryStatusEx, GetPerformanceInfo). All sizes are in bytes, MemoryLoad in percent;
    /// PrivateBytes are those of the current process.
    /// </summary>
    public class SiCSystemInformationQueryKernel32 : SiCSystemInformationQuery
    {
        /// <summary>
        /// The field order must match the native layout, because Sequential layout marshals the
        /// fields in exactly this order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MEMORYSTATUSEX
        {
            public uint dwLength;
            public uint dwMemoryLoad;
            public ulong ullTotalPhys;
            public ulong ullAvailPhys;
            public ulong ullTotalPageFile;
            public ulong ullAvailPageFile;
            public ulong ullTotalVirtual;
            public ulong ullAvailVirtual;
            public ulong ullAvailExtendedVirtual;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct PERFORMANCE_INFORMATION
        {
            public uint cb;
            /// <summary>
            /// UIntPtr has the width of a native pointer, so this struct is larger in a 64-bit
            /// process; Marshal.SizeOf gives the right size either way.
            /// </summary>
            public UIntPtr CommitTotal;
            public UIntPtr CommitLimit;
            public UIntPtr CommitPeak;
            public UIntPtr PhysicalTotal;
            public UIntPtr PhysicalAvailable;
            public UIntPtr SystemCache;
            public UIntPtr KernelTotal;
            public UIntPtr KernelPaged;
            public UIntPtr KernelNonpaged;
            public UIntPtr PageSize;
            public uint HandleCount;
            public uint ProcessCount;
            public uint ThreadCount;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool GlobalMemoryStatusEx(ref MEMORYSTATUSEX lpBuffer);

        [DllImport("kernel32.dll", EntryPoint = "K32GetPerformanceInfo", SetLastError = true)]
        private static extern bool GetPerformanceInfo(ref PERFORMANCE_INFORMATION pPerformanceInformation, uint cb);

        public SiCSystemInformationQueryKernel32() : base(new string[0]) { }

        /// <summary>
        /// Reads both functions anew; false if one of them fails.
        /// </summary>
        public override bool ProcessQuery()
        {
            // New dictionaries on each run drop the results of any earlier query.
            _values = new Dictionary<string, string>();
            _types = new Dictionary<string, string>();

            try
            {
                // The native functions read the size field to know which struct version they were
                // given, so it is set before the call.
                MEMORYSTATUSEX status = new MEMORYSTATUSEX { dwLength = (uint)Marshal.SizeOf(typeof(MEMORYSTATUSEX)) };
                PERFORMANCE_INFORMATION perf = new PERFORMANCE_INFORMATION { cb = (uint)Marshal.SizeOf(typeof(PERFORMANCE_INFORMATION)) };
                // If the first call fails, the second is skipped, and the method returns false
                // with both dictionaries left empty.
                if (!GlobalMemoryStatusEx(ref status) || !GetPerformanceInfo(ref perf, perf.cb))
                {
                    return false;
                }

                // The uint counters widen implicitly to ulong, so they too are recorded with the
                // UInt64 type.
                Add("MemoryLoad", status.dwMemoryLoad);
                Add("TotalPhys", status.ullTotalPhys);
                Add("AvailPhys", status.ullAvailPhys);
                Add("TotalPageFile", status.ullTotalPageFile);
                Add("AvailPageFile", status.ullAvailPageFile);
                // The same page-file value is also stored under this second key, so readers of
                // either name find it.
                Add("PageFileAvailable", status.ullAvailPageFile);
                Add("TotalVirtual", status.ullTotalVirtual);
                Add("AvailVirtual", status.ullAvailVirtual);
                Add("VirtualAvailable", status.ullAvailVirtual);

                // The performance information counts memory in pages.
                ulong pageSize = perf.PageSize.ToUInt64();
                // For example, 262144 pages times a 4096-byte page size gives 1073741824 bytes.
                Add("CommitTotal", perf.CommitTotal.ToUInt64() * pageSize);
                Add("CommitLimit", perf.CommitLimit.ToUInt64() * pageSize);
                Add("CommitPeak", perf.CommitPeak.ToUInt64() * pageSize);
                Add("PhysicalTotal", perf.PhysicalTotal.ToUInt64() * pageSize);
                Add("PhysicalAvailable", perf.PhysicalAvailable.ToUInt64() * pageSize);
                Add("SystemCache", perf.SystemCache.ToUInt64() * pageSize);
                Add("KernelTotal", perf.KernelTotal.ToUInt64() * pageSize);
                Add("KernelPaged", perf.KernelPaged.ToUInt64() * pageSize);
                Add("KernelNonpaged", perf.KernelNonpaged.ToUInt64() * pageSize);
                Add("HandleCount", perf.HandleCount);
                Add("ProcessCount", perf.ProcessCount);
                Add("ThreadCount", perf.ThreadCount);

                // The using block disposes the Process handle once the private byte count has been
                // read.
                using (Process process = Process.GetCurrentProcess())
                {
                    Add("PrivateBytes", (ulong)process.PrivateMemorySize64);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private void Add(string property, ulong value)
        {
            // Dictionary.Add throws on a repeated key; every key used in ProcessQuery is distinct.
            _values.Add(property, value.ToString());
            _types.Add(property, CimType.UInt64.ToString());
        }
    }
}
