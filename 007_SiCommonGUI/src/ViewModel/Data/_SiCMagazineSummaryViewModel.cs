/*
 * Exposes a magazine summary for binding: title, main and additional instruction, change mode and
 * a magazine object. Each property raises a change notification only when its stored value
 * differs. OnUpdate copies values from an incoming SiSMagazineSummary and then passes the same
 * object to the base list class. A concrete subclass calls Initialize after this empty protected
 * constructor has run.
 */
#pragma warning disable 1591

namespace SiCommonGUI.ViewModel.Data
{
	using System;
	using VelleVan.BaseObjects;
	using VelleVan.Consts;
	using SiCommonGUI.ViewModel.Commands;
	using SiCommonGUI.ViewModel.Constants;
	using Point = System.Windows.Point;
	
	public abstract class _SiCMagazineSummaryViewModel: SiCGeneratedDataViewModelsListBase<SiSMagazineSummary>
	{
		#region Variable Declarations

		private string _title;
		private string _mainInstruction;
		private string _additionalInstruction;
		private EMagazineChangeMode _magazineMode;
		private SiSDMUMagazine _aMagazine;
		#endregion Variable Declarations
		
		#region public Fields

		public virtual string Title
		{
			get
			{
				return _title;
			}
			set
			{
				if (_title != value)
				{
					
					_title = value;
					OnPropertyChanged("Title");
				}
			}
		}
		public virtual string MainInstruction
		{
			get
			{
				return _mainInstruction;
			}
			set
			{
				if (_mainInstruction != value)
				{
					
					_mainInstruction = value;
					OnPropertyChanged("MainInstruction");
				}
			}
		}
		public virtual string AdditionalInstruction
		{
			get
			{
				return _additionalInstruction;
			}
			set
			{
				if (_additionalInstruction != value)
				{
					
					_additionalInstruction = value;
					OnPropertyChanged("AdditionalInstruction");
				}
			}
		}
		public virtual EMagazineChangeMode MagazineMode
		{
			get
			{
				return _magazineMode;
			}
			set
			{
				if (_magazineMode != value)
				{
					
					_magazineMode = value;
					OnPropertyChanged("MagazineMode");
				}
			}
		}
		public virtual SiSDMUMagazine AMagazine
		{
			get
			{
				return _aMagazine;
			}
			set
			{
				// This is a reference comparison. A different instance with identical contents
				// still raises AMagazine, while changing the current instance in place raises
				// nothing.
				if (!Object.ReferenceEquals(_aMagazine, value))
				{
					
					_aMagazine = value;
					OnPropertyChanged("AMagazine");
				}
			}
		}

		#endregion public Fields

		protected virtual void Initialize()
		{
		}

		protected override void OnUpdate(SiSMagazineSummary updateInfo)
		{
			
			// Text fields are merged rather than replaced: a null string, or one IsIgnore accepts,
			// keeps the current value. Example: with Title "A", an update carrying null keeps "A"
			// silently, "A" again raises nothing, and "B" stores it and raises Title.
			if (updateInfo.m_sTitle != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sTitle))
			{
				Title = updateInfo.m_sTitle;
			}
			if (updateInfo.m_sMainInstruction != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMainInstruction))
			{
				MainInstruction = updateInfo.m_sMainInstruction;
			}
			if (updateInfo.m_sAdditionalInstruction != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sAdditionalInstruction))
			{
				AdditionalInstruction = updateInfo.m_sAdditionalInstruction;
			}
			// Mode and magazine have no skip test, so every update overwrites them with whatever
			// the incoming summary carries.
			MagazineMode = updateInfo.m_eMagazineMode;
			AMagazine = updateInfo.aMagazine;
			
			// This call comes only after every property above is set, so anything the base list
			// class does with this object sees the new values.
			base.OnUpdate(updateInfo);
		}
		#region Constructor
		
		protected _SiCMagazineSummaryViewModel()
		{
		}
		
		#endregion Constructor
	}
}
