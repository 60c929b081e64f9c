// Stands in for the core resource dictionary of the SiCommonSysResources library: the dictionary is blank, and InitializeComponent loads nothing into it.
using System.Windows;

namespace SiCommonSysResources
{
  public class SiCommonSysCoreResources : ResourceDictionary
  {
    public void InitializeComponent()
    {
    }
  }
}
