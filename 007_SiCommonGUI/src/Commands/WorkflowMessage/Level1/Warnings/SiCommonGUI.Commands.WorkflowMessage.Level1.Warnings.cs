namespace SiCommonGUI.Commands.WorkflowMessage.Level1.Warnings { }
