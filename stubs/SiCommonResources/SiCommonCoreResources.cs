// Stands in for the core resource dictionary of the SiCommonResources library, whose strings stay hidden: it holds no text, and answers each string ID (IDS_...) that it is asked for with the ID itself, so that no label the program shows is missing.
using System.Collections;
using System.Windows;

namespace SiCommonResources
{
  public class SiCommonCoreResources : ResourceDictionary, IDictionary
  {
    public void InitializeComponent()
    {
    }

    bool IDictionary.Contains(object key)
    {
      return IsStringID(key) || Contains(key);
    }

    object IDictionary.this[object key]
    {
      get { return IsStringID(key) && !Contains(key) ? key : this[key]; }
      set { this[key] = value; }
    }

    private static bool IsStringID(object key)
    {
      return key is string id && id.StartsWith("IDS_");
    }
  }
}
