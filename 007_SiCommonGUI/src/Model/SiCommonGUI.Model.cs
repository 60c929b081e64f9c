namespace SiCommonGUI.Model.Data { }
