// Stands in for the SiCommonSysResources library: its sounds and cursors are blank placeholders at the pack URIs the program names, its dictionaries are blank. The program imports the namespaces below and calls nothing from them; each NamespaceDoc only makes its namespace exist.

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
