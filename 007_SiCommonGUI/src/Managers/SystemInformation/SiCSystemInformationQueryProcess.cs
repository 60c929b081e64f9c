/*
 * Takes a snapshot of one process's memory figures and thread count through
 * System.Diagnostics.Process. Each figure is stored as decimal text in the base query's value
 * dictionary, with the CimType name SInt64 in the type dictionary. The process is supplied once at
 * construction and re-read on every ProcessQuery call; a failure partway through ends the call
 * with false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;


namespace SiCommonGUI.Managers.SystemInformation
{
    /// <summary>
    /// System information query class based on @link Process 
    /// </summary>
    /// 
    /// @details
    /// See <a href="http://msdn.microsoft.com/en-us/library/system.diagnostics.process%28v=VS.80%29.aspx">MSDN-Online</a>
    //*****************************************************************************
    /// \class  SiCSystemInformationQueryProcess
    //*****************************************************************************
    public class SiCSystemInformationQueryProcess : SiCSystemInformationQuery
    {
        protected string _table;
        protected Process _process;

        //*****************************************************************************
        ///<summary>
        /// Standard constructor of the SiCSystemInformationQueryProcess class
        ///</summary>
        /// \remarks
        /// Initializes the SiCSystemInformationQueryProcess class
        ///
        /// <param name="process">The process whose information is queried</param>
        //*****************************************************************************
        public SiCSystemInformationQueryProcess(Process process) : base(new string[0])
        {
            // The same Process object is read on every query. A null process makes each query fail
            // with false, because the first access throws inside the try.
            _process = process;
        }

        //*****************************************************************************
        /// <summary>
        /// Perform the system query
        /// </summary>
        //*****************************************************************************
        public override bool ProcessQuery()
        {
            //---------------------------------------
            _values = new Dictionary<string,string>();
            // Both dictionaries are replaced on each call, so no entry survives from an earlier
            // snapshot.
            _types = new Dictionary<string, string>();
            //---------------------------------------
            try
            {
                //---------------------------------------
                _process.Refresh();
                // Reading a figure of a process that has exited throws; the catch turns that into
                // false, leaving the entries added so far.
                _values.Add("WorkingSet64", _process.WorkingSet64.ToString());
                // Process caches these figures after the first read. It is refreshed above so
                // each call reports current figures.
                _types.Add("WorkingSet64", CimType.SInt64.ToString());
                //---------------------------------------
                _values.Add("PeakWorkingSet64", _process.PeakWorkingSet64.ToString());
                // Peak values are the highest the process has reached since it started, so for the
                // same process they never drop between calls.
                _types.Add("PeakWorkingSet64", CimType.SInt64.ToString());
                //---------------------------------------
                _values.Add("VirtualMemorySize64", _process.VirtualMemorySize64.ToString());
                // VirtualMemorySize64 is the process's virtual address space, usually far larger
                // than its working set.
                _types.Add("VirtualMemorySize64", CimType.SInt64.ToString());
                //---------------------------------------
                _values.Add("PeakVirtualMemorySize64", _process.PeakVirtualMemorySize64.ToString());
                _types.Add("PeakVirtualMemorySize64", CimType.SInt64.ToString());
                //---------------------------------------
                _values.Add("PagedMemorySize64", _process.PagedMemorySize64.ToString());
                _types.Add("PagedMemorySize64", CimType.SInt64.ToString());
                //---------------------------------------
                _values.Add("PagedSystemMemorySize64", _process.PagedSystemMemorySize64.ToString());
                _types.Add("PagedSystemMemorySize64", CimType.SInt64.ToString());
                //---------------------------------------
                _values.Add("NonpagedSystemMemorySize64", _process.NonpagedSystemMemorySize64.ToString());
                _types.Add("NonpagedSystemMemorySize64", CimType.SInt64.ToString());
                //---------------------------------------
                _values.Add("PeakPagedMemorySize64", _process.PeakPagedMemorySize64.ToString());
                _types.Add("PeakPagedMemorySize64", CimType.SInt64.ToString());
                //---------------------------------------
                _values.Add("PrivateMemorySize64", _process.PrivateMemorySize64.ToString());
                // PrivateMemorySize64 is memory that cannot be shared with other processes.
                _types.Add("PrivateMemorySize64", CimType.SInt64.ToString());
                //---------------------------------------
                _values.Add("Threads64", _process.Threads.Count.ToString());
                // Threads64 holds a thread count, not a 64-bit measure; it carries SInt64 like the
                // others, so every entry of this query has the same type name.
                _types.Add("Threads64", CimType.SInt64.ToString());
                //---------------------------------------
            }
            catch (Exception)
            {
                // Any failure returns false.
                return false;
            }
            //---------------------------------------
            return true;
        }
        //*****************************************************************************
    }
    //*****************************************************************************
}
