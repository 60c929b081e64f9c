namespace SiCommonGUI.Common.Enums { }
namespace SiCommonGUI.Common.ValueConverters { }
