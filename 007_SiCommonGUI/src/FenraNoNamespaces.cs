// Namespaces of the control library that files of this part import, though they use no type of
// them. Declared here, as a namespace without types does not reach this part from FenraNo.
namespace FenraNo.Base.Binding { }
namespace FenraNo.Controls { }
namespace FenraNo.Controls.Basic { }
namespace FenraNo.Controls.Misc.Interfaces { }
namespace FenraNo.Controls.SelectionList { }
namespace FenraNo.CustomControls.ToothSelector.Items { }
namespace FenraNo.CustomControls.ToothSelector.Model { }
namespace FenraNo.SelectionList.FlowDocument { }
namespace FenraNo.SelectionList.List { }
namespace FenraNo.StepMenu.Converters { }
