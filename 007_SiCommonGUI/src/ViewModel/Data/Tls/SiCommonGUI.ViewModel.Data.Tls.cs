namespace SiCommonGUI.ViewModel.Data.Tls { }
