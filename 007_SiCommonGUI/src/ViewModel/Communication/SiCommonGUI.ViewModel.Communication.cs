namespace SiCommonGUI.ViewModel.Communication.Queue { }
