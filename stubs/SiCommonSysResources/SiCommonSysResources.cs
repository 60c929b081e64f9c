// Stands in for the SiCommonSysResources library: its sounds, cursors and art are blank placeholders at the pack URIs and keys the program names, its other dictionaries are blank. The program imports the namespaces below and calls nothing from them; each NamespaceDoc only makes its namespace exist.

namespace SiCommonSysResources
{
  internal static class NamespaceDoc { }
}

namespace SiCommonSysResources.Factory
{
  internal static class NamespaceDoc { }
}

namespace SiCommonSysResources.Research
{
  internal static class NamespaceDoc { }
}

namespace SiCommonResources_Sys.Resources
{
  internal static class NamespaceDoc { }
}
