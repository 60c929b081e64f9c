namespace SiCommonGUI.ViewModel.Commands { }
