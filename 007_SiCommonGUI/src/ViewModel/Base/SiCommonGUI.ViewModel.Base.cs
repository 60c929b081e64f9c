namespace SiCommonGUI.ViewModel.Base { }
