/*
 * Holds one material entry for binding: numeric ID, name, image ID, and four flags for favorite,
 * checkbox, radio button and checked state. Every setter raises its notification only when the
 * value differs. OnUpdate applies the incoming SiSMaterial as a merge. The ID is always written,
 * the strings are skipped when null or ignored, and the flags are skipped when their source is
 * null. Afterwards the update goes to the base list class.
 */
#pragma warning disable 1591

namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.BaseObjects;
	using VelleVan.Consts;
	using SiCommonGUI.ViewModel.Commands;
	using SiCommonGUI.ViewModel.Constants;
	using Point = System.Windows.Point;
	
	public abstract class _SiCMaterialViewModel: SiCGeneratedDataViewModelsListBase<SiSMaterial>
	{
		#region Variable Declarations

		private uint _materialID;
		private string _materialName;
		private string _imageID;
		private bool _isFavorite;
		private bool _showCheckbox;
		private bool _showRadioButton;
		private bool _isChecked;
		#endregion Variable Declarations
		
		#region public Fields

		public virtual uint MaterialID
		{
			get
			{
				return _materialID;
			}
			set
			{
				if (_materialID != value)
				{
					
					_materialID = value;
					OnPropertyChanged("MaterialID");
				}
			}
		}
		public virtual string MaterialName
		{
			get
			{
				return _materialName;
			}
			set
			{
				if (_materialName != value)
				{
					
					_materialName = value;
					OnPropertyChanged("MaterialName");
				}
			}
		}
		public virtual string ImageID
		{
			get
			{
				return _imageID;
			}
			set
			{
				if (_imageID != value)
				{
					
					_imageID = value;
					OnPropertyChanged("ImageID");
				}
			}
		}
		public virtual bool IsFavorite
		{
			get
			{
				return _isFavorite;
			}
			set
			{
				if (_isFavorite != value)
				{
					
					_isFavorite = value;
					OnPropertyChanged("IsFavorite");
				}
			}
		}
		public virtual bool ShowCheckbox
		{
			get
			{
				return _showCheckbox;
			}
			set
			{
				if (_showCheckbox != value)
				{
					
					_showCheckbox = value;
					OnPropertyChanged("ShowCheckbox");
				}
			}
		}
		public virtual bool ShowRadioButton
		{
			get
			{
				return _showRadioButton;
			}
			set
			{
				if (_showRadioButton != value)
				{
					
					_showRadioButton = value;
					OnPropertyChanged("ShowRadioButton");
				}
			}
		}
		public virtual bool IsChecked
		{
			get
			{
				return _isChecked;
			}
			set
			{
				if (_isChecked != value)
				{
					
					_isChecked = value;
					OnPropertyChanged("IsChecked");
				}
			}
		}

		#endregion public Fields

		protected virtual void Initialize()
		{
		}

		protected override void OnUpdate(SiSMaterial updateInfo)
		{
			
			// The unsigned ID is overwritten on every update, so 0 in the incoming data replaces
			// any earlier ID.
			MaterialID = updateInfo.m_uiMaterialID;
			// The name and image ID follow the same rule: a null value, or one IsIgnore accepts,
			// keeps the previous text.
			if (updateInfo.m_MaterialName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_MaterialName))
			{
				MaterialName = updateInfo.m_MaterialName;
			}
			if (updateInfo.m_ImageID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_ImageID))
			{
				ImageID = updateInfo.m_ImageID;
			}
			// Each flag source works as tri-state: null means "leave unchanged", otherwise its
			// Value is applied. Example: with IsChecked true, an update with a null m_tsIsChecked
			// keeps it true. One carrying false sets it false and raises IsChecked. The four flags
			// are handled independently.
			if (updateInfo.m_tsIsFavorite != null)
			{
				IsFavorite = updateInfo.m_tsIsFavorite.Value;
			}
			if (updateInfo.m_tsShowCheckbox != null)
			{
				ShowCheckbox = updateInfo.m_tsShowCheckbox.Value;
			}
			if (updateInfo.m_tsShowRadioButton != null)
			{
				ShowRadioButton = updateInfo.m_tsShowRadioButton.Value;
			}
			if (updateInfo.m_tsIsChecked != null)
			{
				IsChecked = updateInfo.m_tsIsChecked.Value;
			}
			
			// This is reached only after all merges above are done, so the base class sees the
			// finished state.
			base.OnUpdate(updateInfo);
		}
		#region Constructor
		
		protected _SiCMaterialViewModel()
		{
		}
		
		#endregion Constructor
	}
}
