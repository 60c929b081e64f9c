namespace SiCommonGUI.Views.Dockbars.DockbarManaging { }
namespace SiCommonGUI.Views.Dockbars.RestorationSelectorDockbar { }
