namespace SiCommonGUI.Models.SelectionJobInfo { }
namespace SiCommonGUI.Models.SelectionList.Stack { }
