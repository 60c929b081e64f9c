using System;
using System.Collections.Generic;

using FenraNo.Base;
using VelleVan.Consts;

using NLog;

namespace SiCommonGUI.ViewModel.Data {
	using Consts;

	/// <summary>
	/// ViewModel for model class SiSDentineBlockInfo
	/// </summary>
	[SiGeneratedClass("SiCommonGUI.CodeGen GenerateBinding 5.1", SiBindSupportMode.RootElement)]
	public abstract class _SiCDentineBlockInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSDentineBlockInfo> {

		#region fields

		private List<SiSBlockShadeColorInfo> _topColors;
		private List<SiSBlockShadeColorInfo> _centerColors;
		private List<SiSBlockShadeColorInfo> _bottomColors;
		/// <summary>
		/// Created eagerly because OnUpdate merges into this instance rather than replacing it.
		/// </summary>
		private SiSRangeInfo _riIncisalEdge = new SiSRangeInfo();
		private SiEColorDeviation _incisalDeviation;
		private SiEColorDeviation _cervicalDeviation;
		private bool _isIncisalDeviationEnabled;
		private bool _isCervicalDeviationEnabled;
		private bool _isIncisalEdgeEnabled;

		#endregion fields

		#region properties

		public virtual List<SiSBlockShadeColorInfo> TopColors {
			get { return _topColors; }
			// Reference comparison: only assigning a different list instance raises a
			// notification.
			set { if(_topColors != value) { _topColors = value; this.OnPropertyChanged("TopColors"); } }
		}
		
		public virtual List<SiSBlockShadeColorInfo> CenterColors {
			get { return _centerColors; }
			set { if(_centerColors != value) { _centerColors = value; this.OnPropertyChanged("CenterColors"); } }
		}
		
		public virtual List<SiSBlockShadeColorInfo> BottomColors {
			get { return _bottomColors; }
			set { if(_bottomColors != value) { _bottomColors = value; this.OnPropertyChanged("BottomColors"); } }
		}
		
		/// <summary>
		/// Range info of the value of shade for the incisal edge
		/// </summary>
		public virtual SiSRangeInfo RiIncisalEdge {
			get { return _riIncisalEdge; }
			set { if(_riIncisalEdge != value) { _riIncisalEdge = value; this.OnPropertyChanged("RiIncisalEdge"); } }
		}
		
		public virtual SiEColorDeviation IncisalDeviation {
			get { return _incisalDeviation; }
			set { if(this._incisalDeviation != value) { this._incisalDeviation = value; this.OnPropertyChanged("IncisalDeviation"); } }
		}
		
		public virtual SiEColorDeviation CervicalDeviation {
			get { return _cervicalDeviation; }
			set { if(this._cervicalDeviation != value) { this._cervicalDeviation = value; this.OnPropertyChanged("CervicalDeviation"); } }
		}
		
		public virtual bool IsIncisalDeviationEnabled {
			get { return _isIncisalDeviationEnabled; }
			set { if(this._isIncisalDeviationEnabled != value) { this._isIncisalDeviationEnabled = value; this.OnPropertyChanged("IsIncisalDeviationEnabled"); } }
		}
		
		public virtual bool IsCervicalDeviationEnabled {
			get { return _isCervicalDeviationEnabled; }
			set { if(this._isCervicalDeviationEnabled != value) { this._isCervicalDeviationEnabled = value; this.OnPropertyChanged("IsCervicalDeviationEnabled"); } }
		}
		
		public virtual bool IsIncisalEdgeEnabled {
			get { return _isIncisalEdgeEnabled; }
			set { if(this._isIncisalEdgeEnabled != value) { this._isIncisalEdgeEnabled = value; this.OnPropertyChanged("IsIncisalEdgeEnabled"); } }
		}

		#endregion properties

		#region overrides

		/// <summary>
		/// Initialize this instance.
		/// </summary>
		protected virtual void Initialize() {
		}

		/// <summary>
		/// Update the data in this instance with the data in the given config object.
		/// This overload overrides the <see cref="OnUpdate"/> method defined in the
		/// <see cref="SiCModelBasedViewModel{T}"/> base class. While inside this method
		/// the <see cref="SiCModelBasedViewModel{T}.IsUpdateFromModel"/> support property
		/// is set to true. It is set back to false when all data was updated.
		/// </summary>
		/// <param name="updateInfo">The instance to merge with.</param>
		protected override void OnUpdate(SiSDentineBlockInfo updateInfo) {
			// Update(...) will determine which members of data to ignore.
			// Either updateInfo is fully used or in ignore mode a new instance is returned.
			// In ignore mode the  source may therefore be null.

			TopColors = updateInfo.m_aTopColors;
			// The colour lists are always replaced, including with null, since they are not
			// checked for presence.
			CenterColors = updateInfo.m_aCenterColors;
			BottomColors = updateInfo.m_aBottomColors;
			SiCModelBasedViewModel<SiSItemInfoBase>.UpdateRangeInfo(RiIncisalEdge, updateInfo.m_riIncisalEdge);
			// Enum deviations are always overwritten; unlike the MCL model there is no None check
			// that keeps the current value.
			IncisalDeviation = updateInfo.m_eIncisalDeviation;
			CervicalDeviation = updateInfo.m_eCervicalDeviation;
			// Nullable flags are applied only when set, so a partial update keeps the current
			// enabled state.
			if(updateInfo.isIncisalDeviationEnabled != null) {
				IsIncisalDeviationEnabled = updateInfo.isIncisalDeviationEnabled.Value;
			}
			if(updateInfo.isCervicalDeviationEnabled != null) {
				IsCervicalDeviationEnabled = updateInfo.isCervicalDeviationEnabled.Value;
			}
			if(updateInfo.isIncisalEdgeEnabled != null) {
				IsIncisalEdgeEnabled = updateInfo.isIncisalEdgeEnabled.Value;
			}

			// base class
			base.OnUpdate(updateInfo);
		}

		#endregion overrides
	}
}
