/*
 * Concrete service-info view model that adds only a constructor; the constructor calls the
 * inherited Initialize hook, which is empty unless a subclass overrides it.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI;
using SiCommonGUI.Base;
using SiCommonGUI.Controls;
using SiCommonGUI.Resources;
using FenraNo.Base;
using FenraNo.Converters;
using FenraNo.Helpers;
using FenraNo.Resources.Images;
using FenraNo.SiError;
using SiErrorLogDoIt;
namespace SiCommonGUI.ViewModel.Data;
public class SiCConfigDeviceServiceInfoViewModel : _SiCConfigDeviceServiceInfoViewModel
{
	public SiCConfigDeviceServiceInfoViewModel()
	{
		Initialize();
	}
}
