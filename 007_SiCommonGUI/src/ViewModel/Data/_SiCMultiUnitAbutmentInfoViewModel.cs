/*
 * Holds a multi-unit abutment's numeric ID and name for binding. Each setter notifies only on a
 * value change. OnUpdate overwrites the ID, merges the name, then hands the update to the base
 * list class.
 */
#pragma warning disable 1591

namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.BaseObjects;
	using VelleVan.Consts;
	using SiCommonGUI.ViewModel.Commands;
	using SiCommonGUI.ViewModel.Constants;
	using Point = System.Windows.Point;
	
	public abstract class _SiCMultiUnitAbutmentInfoViewModel: SiCGeneratedDataViewModelsListBase<SiSMultiUnitAbutmentInfo>
	{
		#region Variable Declarations

		private uint _multiUnitAbutmentID;
		private string _multiUnitAbutmentName;
		#endregion Variable Declarations
		
		#region public Fields

		public virtual uint MultiUnitAbutmentID
		{
			get
			{
				return _multiUnitAbutmentID;
			}
			set
			{
				if (_multiUnitAbutmentID != value)
				{
					
					_multiUnitAbutmentID = value;
					OnPropertyChanged("MultiUnitAbutmentID");
				}
			}
		}
		public virtual string MultiUnitAbutmentName
		{
			get
			{
				return _multiUnitAbutmentName;
			}
			set
			{
				if (_multiUnitAbutmentName != value)
				{
					
					_multiUnitAbutmentName = value;
					OnPropertyChanged("MultiUnitAbutmentName");
				}
			}
		}

		#endregion public Fields

		protected virtual void Initialize()
		{
		}

		protected override void OnUpdate(SiSMultiUnitAbutmentInfo updateInfo)
		{
			
			// The unsigned ID has no skip rule. An update carrying 0 replaces any earlier ID and
			// raises MultiUnitAbutmentID if it differed.
			MultiUnitAbutmentID = updateInfo.m_uiMultiUnitAbutmentID;
			// The name is kept when the incoming string is null or accepted by IsIgnore, so an
			// ID-only update leaves the old name.
			if (updateInfo.m_sMultiUnitAbutmentName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMultiUnitAbutmentName))
			{
				MultiUnitAbutmentName = updateInfo.m_sMultiUnitAbutmentName;
			}
			
			base.OnUpdate(updateInfo);
		}
		#region Constructor
		
		protected _SiCMultiUnitAbutmentInfoViewModel()
		{
		}
		
		#endregion Constructor
	}
}
