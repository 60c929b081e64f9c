// Stands in for the SiCommonResources library, whose strings stay hidden. The program imports the namespaces below and calls nothing from them; each NamespaceDoc only makes its namespace exist.

namespace SiCommonResources
{
  internal static class NamespaceDoc { }
}

namespace SiCommonResources.Properties
{
  internal static class NamespaceDoc { }
}

namespace SiCommonResources.Resources
{
  internal static class NamespaceDoc { }
}

namespace SiCommonResources.Resources.Design
{
  internal static class NamespaceDoc { }
}

namespace SiCommonResources.Enums
{
  internal static class NamespaceDoc { }
}

namespace SiCommonResources.Conversion
{
  internal static class NamespaceDoc { }
}

namespace SiCommonResources.Controls
{
  internal static class NamespaceDoc { }
}

namespace SiCommonResources.Common.Helpers
{
  internal static class NamespaceDoc { }
}
