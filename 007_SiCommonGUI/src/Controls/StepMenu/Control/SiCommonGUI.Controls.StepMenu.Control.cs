namespace SiCommonGUI.Controls.StepMenu.Control { }
