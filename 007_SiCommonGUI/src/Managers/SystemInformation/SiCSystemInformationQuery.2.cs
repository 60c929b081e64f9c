/*
 * Base for queries that fill a property-to-value map and a property-to-type map; ProcessQuery
 * refreshes the values, and this base version changes nothing and returns false.
 */
using System.Collections.Generic;
using System.Management;

namespace SiCommonGUI.Managers.SystemInformation
{
  public abstract class SiCSystemInformationQuery
  {
    protected string[] _properties;
    protected Dictionary<string, string> _values = new Dictionary<string, string>();
    protected Dictionary<string, string> _types = new Dictionary<string, string>();

    public SiCSystemInformationQuery(string[] properties)
    {
      _properties = properties;
    }

    public bool GetValue(string property, out string value)
    {
      return _values.TryGetValue(property, out value);
    }

    public bool GetType(string property, out string type)
    {
      return _types.TryGetValue(property, out type);
    }

    /// <summary>
    /// Returns the live dictionaries, so later ProcessQuery calls change what a caller already
    /// holds.
    /// </summary>
    public Dictionary<string, string> GetValues()
    {
      return _values;
    }

    public Dictionary<string, string> GetTypes()
    {
      return _types;
    }

    public virtual bool ProcessQuery()
    {
      return false;
    }
  }
}
