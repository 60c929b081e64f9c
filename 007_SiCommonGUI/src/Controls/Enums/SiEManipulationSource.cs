/*
 * Three manipulation sources: none (value 0, the default), mouse and key.
 */
namespace SiCommonGUI.Controls.Enums;
public enum SiEManipulationSource { eBMS_None, eBMS_Mouse, eBMS_Key }
