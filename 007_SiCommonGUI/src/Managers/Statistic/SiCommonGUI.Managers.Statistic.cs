namespace SiCommonGUI.Managers.Statistic { }
