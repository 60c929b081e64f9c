/*
 * Holds the legend texts for a generated model: external ID, dentist, patient, scan date,
 * technician, and four jaw identifiers. All of these are plain strings. Each setter raises its own
 * notification only when the new string differs. OnUpdate merges an incoming SiSModelGenLegendInfo
 * field by field and skips any null or ignored value. It then forwards the update to the base list
 * class. Nothing here parses or validates the dates or identifiers.
 */
#pragma warning disable 1591

namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.BaseObjects;
	using VelleVan.Consts;
	using SiCommonGUI.ViewModel.Commands;
	using SiCommonGUI.ViewModel.Constants;
	using Point = System.Windows.Point;
	
	public abstract class _SiCModelGenLegendInfoViewModel: SiCGeneratedDataViewModelsListBase<SiSModelGenLegendInfo>
	{
		#region Variable Declarations

		private string _extId;
		private string _dentist;
		private string _patient;
		private string _scanDate;
		private string _technician;
		/// <summary>
		/// These hold identifier text as given. No format or GUID check is applied before storing
		/// or comparing them.
		/// </summary>
		private string _gUIDFullUpperJaw;
		private string _gUIDFullLowerJaw;
		private string _gUIDSegmentedUpperJaw;
		private string _gUIDSegmentedLowerJaw;
		#endregion Variable Declarations
		
		#region public Fields

		public virtual string ExtId
		{
			get
			{
				return _extId;
			}
			set
			{
				// String != is an ordinal, case-sensitive comparison, so "abc" replacing "ABC"
				// counts as a change and raises ExtId. The same applies to every string property
				// here.
				if (_extId != value)
				{
					
					_extId = value;
					OnPropertyChanged("ExtId");
				}
			}
		}
		public virtual string Dentist
		{
			get
			{
				return _dentist;
			}
			set
			{
				if (_dentist != value)
				{
					
					_dentist = value;
					OnPropertyChanged("Dentist");
				}
			}
		}
		public virtual string Patient
		{
			get
			{
				return _patient;
			}
			set
			{
				if (_patient != value)
				{
					
					_patient = value;
					OnPropertyChanged("Patient");
				}
			}
		}
		public virtual string ScanDate
		{
			get
			{
				return _scanDate;
			}
			set
			{
				if (_scanDate != value)
				{
					
					_scanDate = value;
					OnPropertyChanged("ScanDate");
				}
			}
		}
		public virtual string Technician
		{
			get
			{
				return _technician;
			}
			set
			{
				if (_technician != value)
				{
					
					_technician = value;
					OnPropertyChanged("Technician");
				}
			}
		}
		public virtual string GUIDFullUpperJaw
		{
			get
			{
				return _gUIDFullUpperJaw;
			}
			set
			{
				if (_gUIDFullUpperJaw != value)
				{
					
					_gUIDFullUpperJaw = value;
					OnPropertyChanged("GUIDFullUpperJaw");
				}
			}
		}
		public virtual string GUIDFullLowerJaw
		{
			get
			{
				return _gUIDFullLowerJaw;
			}
			set
			{
				if (_gUIDFullLowerJaw != value)
				{
					
					_gUIDFullLowerJaw = value;
					OnPropertyChanged("GUIDFullLowerJaw");
				}
			}
		}
		public virtual string GUIDSegmentedUpperJaw
		{
			get
			{
				return _gUIDSegmentedUpperJaw;
			}
			set
			{
				if (_gUIDSegmentedUpperJaw != value)
				{
					
					_gUIDSegmentedUpperJaw = value;
					OnPropertyChanged("GUIDSegmentedUpperJaw");
				}
			}
		}
		public virtual string GUIDSegmentedLowerJaw
		{
			get
			{
				return _gUIDSegmentedLowerJaw;
			}
			set
			{
				if (_gUIDSegmentedLowerJaw != value)
				{
					
					_gUIDSegmentedLowerJaw = value;
					OnPropertyChanged("GUIDSegmentedLowerJaw");
				}
			}
		}

		#endregion public Fields

		protected virtual void Initialize()
		{
		}

		protected override void OnUpdate(SiSModelGenLegendInfo updateInfo)
		{
			
			// Every legend field uses the same merge rule: a null value, or one IsIgnore accepts,
			// keeps the current text. Example: with Dentist "D1" and Patient "P1", an update
			// holding only Patient "P2" keeps "D1" and raises only Patient.
			if (updateInfo.m_sExtId != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sExtId))
			{
				ExtId = updateInfo.m_sExtId;
			}
			if (updateInfo.m_sDentist != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDentist))
			{
				Dentist = updateInfo.m_sDentist;
			}
			if (updateInfo.m_sPatient != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sPatient))
			{
				Patient = updateInfo.m_sPatient;
			}
			if (updateInfo.m_sScanDate != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sScanDate))
			{
				ScanDate = updateInfo.m_sScanDate;
			}
			if (updateInfo.m_sTechnician != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sTechnician))
			{
				Technician = updateInfo.m_sTechnician;
			}
			// The four jaw identifiers are handled independently, so an update can set one jaw's
			// identifier without touching the other three.
			if (updateInfo.m_sGUIDFullUpperJaw != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sGUIDFullUpperJaw))
			{
				GUIDFullUpperJaw = updateInfo.m_sGUIDFullUpperJaw;
			}
			if (updateInfo.m_sGUIDFullLowerJaw != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sGUIDFullLowerJaw))
			{
				GUIDFullLowerJaw = updateInfo.m_sGUIDFullLowerJaw;
			}
			if (updateInfo.m_sGUIDSegmentedUpperJaw != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sGUIDSegmentedUpperJaw))
			{
				GUIDSegmentedUpperJaw = updateInfo.m_sGUIDSegmentedUpperJaw;
			}
			if (updateInfo.m_sGUIDSegmentedLowerJaw != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sGUIDSegmentedLowerJaw))
			{
				GUIDSegmentedLowerJaw = updateInfo.m_sGUIDSegmentedLowerJaw;
			}
			
			// This is reached only after all nine merges, so the base list class sees the complete
			// legend state.
			base.OnUpdate(updateInfo);
		}
		#region Constructor
		
		protected _SiCModelGenLegendInfoViewModel()
		{
		}
		
		#endregion Constructor
	}
}
