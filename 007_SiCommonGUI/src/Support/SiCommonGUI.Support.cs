namespace SiCommonGUI.Support.WorkflowMessage.Level1.SiCWFM1Bundles { }
