/*
 * Holds one parameter list entry as three strings: a unique ID, a text resource key and an image
 * resource key. Setters raise notifications only on a real change. OnUpdate merges each string
 * from SiSParameterListItemInfo and skips null or ignored values. It then forwards the update to
 * the base list class. SiCParameterListItemInfoViewModel calls Initialize from its constructor.
 */
#pragma warning disable 1591

namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.BaseObjects;
	using VelleVan.Consts;
	using SiCommonGUI.ViewModel.Commands;
	using SiCommonGUI.ViewModel.Constants;
	using Point = System.Windows.Point;
	
	public abstract class _SiCParameterListItemInfoViewModel: SiCGeneratedDataViewModelsListBase<SiSParameterListItemInfo>
	{
		#region Variable Declarations

		private string _uniqueID;
		private string _textResourceKey;
		private string _imageResourceKey;
		#endregion Variable Declarations
		
		#region public Fields

		public virtual string UniqueID
		{
			get
			{
				return _uniqueID;
			}
			set
			{
				// The comparison is ordinal and case-sensitive. Assigning the same text again
				// raises no UniqueID notification.
				if (_uniqueID != value)
				{
					
					_uniqueID = value;
					OnPropertyChanged("UniqueID");
				}
			}
		}
		public virtual string TextResourceKey
		{
			get
			{
				return _textResourceKey;
			}
			set
			{
				if (_textResourceKey != value)
				{
					
					_textResourceKey = value;
					OnPropertyChanged("TextResourceKey");
				}
			}
		}
		public virtual string ImageResourceKey
		{
			get
			{
				return _imageResourceKey;
			}
			set
			{
				if (_imageResourceKey != value)
				{
					
					_imageResourceKey = value;
					OnPropertyChanged("ImageResourceKey");
				}
			}
		}

		#endregion public Fields

		protected virtual void Initialize()
		{
		}

		protected override void OnUpdate(SiSParameterListItemInfo updateInfo)
		{
			
			// All three strings follow one rule: null, or a value IsIgnore accepts, keeps the
			// current text. Example: with ImageResourceKey "K", an update changing only
			// TextResourceKey leaves "K" in place and raises only TextResourceKey.
			if (updateInfo.m_sUniqueID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sUniqueID))
			{
				UniqueID = updateInfo.m_sUniqueID;
			}
			if (updateInfo.m_sTextResourceKey != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sTextResourceKey))
			{
				TextResourceKey = updateInfo.m_sTextResourceKey;
			}
			if (updateInfo.m_sImageResourceKey != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sImageResourceKey))
			{
				ImageResourceKey = updateInfo.m_sImageResourceKey;
			}
			
			base.OnUpdate(updateInfo);
		}
		#region Constructor
		
		protected _SiCParameterListItemInfoViewModel()
		{
		}
		
		#endregion Constructor
	}
}
