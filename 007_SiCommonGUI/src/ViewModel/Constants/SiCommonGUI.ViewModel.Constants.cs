namespace SiCommonGUI.ViewModel.Constants { }
