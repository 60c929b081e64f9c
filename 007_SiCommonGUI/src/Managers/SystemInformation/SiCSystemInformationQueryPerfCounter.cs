/*
 * Reads the system thread count and the available memory bytes from two Windows performance
 * counters. They are stored in the base query's value and type dictionaries under System_Threads
 * and Memory_AvailableBytes, each only if its counter category exists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;


namespace SiCommonGUI.Managers.SystemInformation
{
    /// <summary>
    /// System information query class based on @link PerformanceCounter 
    /// </summary>
    /// 
    /// @details
    /// See <a href="http://msdn.microsoft.com/en-us/library/system.diagnostics.performancecounter%28v=vs.80%29.aspx">MSDN-Online</a>
    //*****************************************************************************
    /// \class  SiCSystemInformationQueryPerfCounter
    //*****************************************************************************
    public class SiCSystemInformationQueryPerfCounter : SiCSystemInformationQuery
    {
        /// <summary>
        /// Both counters are created with the object and reused on every query; only their current
        /// raw values are read.
        /// </summary>
        protected PerformanceCounter Memory_AvailableBytes = new PerformanceCounter("Memory", "Available Bytes");
        protected PerformanceCounter System_Threads = new PerformanceCounter("System", "Threads");

        //*****************************************************************************
        ///<summary>
        /// Standard constructor of the SiCSystemInformationQueryPerfCounter class
        ///</summary>
        /// \remarks
        /// Initializes the SiCSystemInformationQueryPerfCounter class
        //*****************************************************************************
        public SiCSystemInformationQueryPerfCounter() : base(new string[0]){}

        //*****************************************************************************
        /// <summary>
        /// Perform the system query
        /// </summary>
        //*****************************************************************************
        public override bool ProcessQuery()
        {
            //---------------------------------------
            _values = new Dictionary<string, string>();
            // Fresh dictionaries on each call mean that a counter whose category is missing simply
            // has no entry, rather than keeping a value from an earlier call.
            _types = new Dictionary<string, string>();
            //---------------------------------------
            string categoryName;

            try
            {
                categoryName = "System";
                if (PerformanceCounterCategory.Exists(categoryName))
                {
                    // RawValue is the counter's uncalculated sample, stored as decimal text.
                    _values.Add("System_Threads", System_Threads.RawValue.ToString());
                    // The type is recorded as the CimType name SInt64, the same kind of type name
                    // the WMI query stores.
                    _types.Add("System_Threads", CimType.SInt64.ToString());
                }
                                
                categoryName = "Memory";
                if (PerformanceCounterCategory.Exists(categoryName))
                {
                    _values.Add("Memory_AvailableBytes", Memory_AvailableBytes.RawValue.ToString());
                    _types.Add("Memory_AvailableBytes", CimType.SInt64.ToString());
                }
                
            }
            catch (Exception)
            {
                // Any failure returns false; entries added before the failure stay in the
                // dictionaries.
                return false;
            }
            //---------------------------------------
            return true;
        }
        //*****************************************************************************
    }
}
