namespace SiCommonGUI.ApplicationGatewayInterfaces { }
