/*
 * Holds a language identifier and its native name from a SiSConfigLanguageInfo record. Each string
 * is copied only when it is non-null and not flagged by IsIgnore, so either one can be updated
 * alone; the record then goes to the base update.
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
public abstract class _SiCConfigLanguageInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSConfigLanguageInfo>
{
	private string _language;

	private string _languageNativeName;

	public virtual string Language
	{
		get
		{
			return _language;
		}
		set
		{
			if (_language != value)
			{
				_language = value;
				OnPropertyChanged("Language");
			}
		}
	}

	public virtual string LanguageNativeName
	{
		get
		{
			return _languageNativeName;
		}
		set
		{
			if (_languageNativeName != value)
			{
				_languageNativeName = value;
				OnPropertyChanged("LanguageNativeName");
			}
		}
	}

	protected virtual void Initialize()
	{
	}

	protected override void OnUpdate(SiSConfigLanguageInfo updateInfo)
	{
		// For example, a record with Language set and LanguageNativeName null changes Language and
		// keeps the old native name.
		if (updateInfo.m_sLanguage != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sLanguage))
		{
			Language = updateInfo.m_sLanguage;
		}
		if (updateInfo.m_sLanguageNativeName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sLanguageNativeName))
		{
			LanguageNativeName = updateInfo.m_sLanguageNativeName;
		}
		base.OnUpdate(updateInfo);
	}
}
