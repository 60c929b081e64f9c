namespace SiCommonGUI.ViewModel.ParameterEditor { }
