/*
 * Runs one WQL query over WMI and flattens the result into the base query's value and type
 * dictionaries. CreateQuery builds the SELECT text from the table name, the property list given to
 * the base constructor and an optional filter. ProcessQuery runs it and copies every property of
 * every returned object as text, with its CimType name. When several objects come back, same-named
 * properties are overwritten, so the dictionaries keep the values of the last object enumerated.
 */
using System;
using System.Collections.Generic;
using System.Management;


namespace SiCommonGUI.Managers.SystemInformation
{
    /// <summary>
    /// System information query class based on WMI
    /// </summary>
    /// 
    /// @details
    /// Queries system informations via a WQL query
    //*****************************************************************************
    /// \class  SiCSystemInformationQueryWmi
    //*****************************************************************************
    public class SiCSystemInformationQueryWmi : SiCSystemInformationQuery
    {
        protected string _table;
        protected string _filter;

        //*****************************************************************************
        ///<summary>
        /// Standard constructor of the SiCSystemInformationQueryWmi class
        ///</summary>
        /// \remarks
        /// Initializes the SiCSystemInformationQueryWmi class
        ///
        /// <param name="table">The name of the table (named class) containing the system information to query</param>
        /// <param name="properties">A list of properties containing the system information to query</param>
        /// <param name="filter">The WHERE clause to filter the query</param>
        //*****************************************************************************
        public SiCSystemInformationQueryWmi(string table, string[] properties, string filter) : base(properties)
        {
            // Both strings go into the query text unchanged, so the filter must carry its own
            // WHERE keyword. A null filter makes CreateQuery throw, which ProcessQuery turns into
            // false.
            _table      = table;
            _filter     = filter;
        }

        //*****************************************************************************
        protected ObjectQuery CreateQuery()
        {
            //---------------------------------------
            string properties = "";
            string queryWql;
            //---------------------------------------
            if (_properties.Length > 0)
            {
                // Names are joined with commas. For example, Name and FreeSpace from
                // Win32_LogicalDisk with the filter WHERE DriveType=3 give SELECT Name,FreeSpace
                // FROM Win32_LogicalDisk WHERE DriveType=3.
                foreach( string property in _properties)
                {
                    if( properties.Length > 0 )
                    {
                        properties += ",";
                    }
                    properties          += property;
                }
            }
            else
            {
                // An empty list selects every property of the class.
                properties          = "*";
            }
            //---------------------------------------
            if (_filter.Length > 0)
            {
                queryWql = String.Format("SELECT {0} FROM {1} {2}", properties, _table, _filter);
            }
            else
            {
                queryWql = String.Format("SELECT {0} FROM {1}",     properties, _table);
            }
            //---------------------------------------
            return new ObjectQuery(queryWql);
        }

        //*****************************************************************************
        /// <summary>
        /// Perform the system query
        /// </summary>
        //*****************************************************************************
        public override bool ProcessQuery()
        {
            //---------------------------------------
            _values = new Dictionary<string, string>();
            _types  = new Dictionary<string, string>();
            //---------------------------------------
            try
            {
                //---------------------------------------
                ObjectQuery objectQuery = CreateQuery();
                // The searcher uses its default scope on the local machine; the query runs when
                // Get is enumerated below.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(objectQuery);
                //---------------------------------------
                foreach (ManagementObject obj in searcher.Get())
                {
                    PropertyDataCollection coll = obj.Properties;
                    foreach (PropertyData data in coll)
                    {
                        string value = "";
                        // A null property value is stored as an empty string, so the name is
                        // present but empty; callers have to check for empty text, not only for a
                        // missing key.
                        if (data.Value != null)
                        {
                            value = data.Value.ToString();  
                        }
                        // The indexer overwrites, so names repeated across objects do not throw,
                        // unlike Add in the other queries.
                        _values[data.Name] = value;
                        _types[data.Name] = data.Type.ToString();
                    }
                }
            }
            catch (Exception)
            {
                // Any failure in building, running or reading the query returns false and keeps
                // the entries copied so far.
                return false;
            }
            return true;
        }
        //*****************************************************************************
    }
    //*****************************************************************************
}
