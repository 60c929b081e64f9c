namespace SiCommonGUI.ViewModel.Tabable.UserControltPages { }
