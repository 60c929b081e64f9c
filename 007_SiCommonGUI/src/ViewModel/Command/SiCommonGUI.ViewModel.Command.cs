namespace SiCommonGUI.ViewModel.Command { }
