/*
 * Wraps one scanbody type as a change-notifying property. OnUpdate copies it from
 * SiSScanbodyTypeInfo on every call, with no skip value, then calls the base.
 */
using VelleVan.Consts;
using VelleVan.Events;

namespace SiCommonGUI.ViewModel.Data
{
	public abstract class _SiCScanbodyTypeInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSScanbodyTypeInfo>
	{
		private EScanbodyType _scanbodyType;

		public virtual EScanbodyType ScanbodyType
		{
			get { return _scanbodyType; }
			set
			{
				if (_scanbodyType != value)
				{ 
					_scanbodyType = value;
					OnPropertyChanged("ScanbodyType");
				}
			}
		}

		protected virtual void Initialize() {}

		protected override void OnUpdate(SiSScanbodyTypeInfo updateInfo)
		{
			ScanbodyType = updateInfo.m_eScanbodyType;
			base.OnUpdate(updateInfo);
		}
	}
}
