// Stands in for the Si.Library library. The program imports Si.Library.Font, Si.Library.Constants.Colors.Fonts, Si.Library.Applications and calls nothing from it; each NamespaceDoc only makes its namespace exist.

namespace Si.Library.Font
{
  internal static class NamespaceDoc { }
}

namespace Si.Library.Constants.Colors.Fonts
{
  internal static class NamespaceDoc { }
}

namespace Si.Library.Applications
{
  internal static class NamespaceDoc { }
}
