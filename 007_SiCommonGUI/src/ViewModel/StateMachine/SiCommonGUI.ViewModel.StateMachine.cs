namespace SiCommonGUI.ViewModel.StateMachine { }
