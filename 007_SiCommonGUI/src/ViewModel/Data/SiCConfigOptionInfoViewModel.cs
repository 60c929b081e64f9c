/*
 * Option-info view model that adds only a constructor. The constructor calls Initialize once the
 * base constructor has finished.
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
public class SiCConfigOptionInfoViewModel : _SiCConfigOptionInfoViewModel
{
	public SiCConfigOptionInfoViewModel()
	{
		Initialize();
	}
}
