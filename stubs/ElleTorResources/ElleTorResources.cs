// Stands in for the ElleTorResources library. The program imports ElleTorResources, ElleTorResources.Localization, ElleTorResoures.Styles.Consts and calls nothing from it; each NamespaceDoc only makes its namespace exist.

namespace ElleTorResources
{
  internal static class NamespaceDoc { }
}

namespace ElleTorResources.Localization
{
  internal static class NamespaceDoc { }
}

namespace ElleTorResoures.Styles.Consts
{
  internal static class NamespaceDoc { }
}
