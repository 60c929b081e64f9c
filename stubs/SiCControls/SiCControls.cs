// Stands in for the SiCControls library. The program imports SiCControls.Dialog, SiCControls.Dialog.Base.DialogResult and calls nothing from it; each NamespaceDoc only makes its namespace exist.

namespace SiCControls.Dialog
{
  internal static class NamespaceDoc { }
}

namespace SiCControls.Dialog.Base.DialogResult
{
  internal static class NamespaceDoc { }
}
