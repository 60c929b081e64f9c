// Stands in for the core resource dictionary of the SiCommonResources library, whose strings stay hidden: the dictionary is blank, and InitializeComponent loads nothing into it.
using System.Windows;

namespace SiCommonResources
{
  public class SiCommonCoreResources : ResourceDictionary
  {
    public void InitializeComponent()
    {
    }
  }
}
