namespace SiCommonGUI.PropertyDependancy.Binding.Generic { }
namespace SiCommonGUI.PropertyDependancy.Notify.Consts { }
