namespace SiCommonGUI.ViewModel.Configuration { }
