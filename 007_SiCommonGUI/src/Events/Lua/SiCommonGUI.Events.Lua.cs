namespace SiCommonGUI.Events.Lua { }
