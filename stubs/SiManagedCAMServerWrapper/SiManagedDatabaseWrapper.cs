// Stands in for the SiManagedDatabaseWrapper namespace and the SiCManagement class of the CAM server wrapper. The program imports both and calls nothing from them; NamespaceDoc only makes the namespace exist, and SiCManagement stays empty.

namespace SiManagedDatabaseWrapper
{
  internal static class NamespaceDoc { }
}

public static class SiCManagement
{
}
