namespace SiCommonGUI.Dialog.RestorationTypeDesignModeSelection { }
namespace SiCommonGUI.Dialog.SwitchUser { }
