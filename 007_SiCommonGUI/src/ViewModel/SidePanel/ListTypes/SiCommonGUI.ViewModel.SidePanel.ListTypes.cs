namespace SiCommonGUI.ViewModel.SidePanel.ListTypes.SubViewModels { }
