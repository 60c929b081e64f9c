using VelleVan.Consts;
using SiCommonGUI.Managers;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations
{
	/// <summary>
	/// Restauration information for an denture connector.
	/// <remarks>
	/// <para><b>Purpose:</b> This class provides informations about the Restoration Type.</para>
	/// </remarks></summary>
	public class SiCDentureConnectorRestorationInformation : SiCRestorationInformationBase, SiIIntermediateInformation
	{
		#region dependency properties

		#region StartTooth DP

		/// <summary>
		/// DataPerties for <see cref="StartTooth"/>
		/// </summary>
		public static readonly DependencyProperty StartToothProperty = DependencyProperty.Register("StartTooth", typeof(int), typeof(SiCDentureConnectorRestorationInformation), new FrameworkPropertyMetadata(0));

		/// <summary>
		/// Gets or sets the dental number of the start tooth.
		/// </summary>
		/// <value>An integer value.</value>
		public int StartTooth
		{
			get { return (int)GetValue(StartToothProperty); }
			set { SetValue(StartToothProperty, value); }
		}
		#endregion

		#region StopTooth DP

		/// <summary>
		/// DataPerties for <see cref="StopTooth"/>
		/// </summary>
		public static readonly DependencyProperty StopToothProperty = DependencyProperty.Register("StopTooth", typeof(int), typeof(SiCDentureConnectorRestorationInformation), new FrameworkPropertyMetadata(0));

		/// <summary>
		/// Gets or sets the dental number of the stop tooth.
		/// </summary>
		/// <value>An integer value.</value>
		public int StopTooth
		{
			get { return (int)GetValue(StopToothProperty); }
			set { SetValue(StopToothProperty, value); }
		}
		#endregion

		#region RestorationTypeDesignModeCombination DP

		/// <summary>
		/// DataPerties for <see cref="RestorationTypeDesignModeCombination"/>
		/// </summary>
		public static readonly DependencyProperty RestorationTypeDesignModeCombinationProperty = DependencyProperty.Register("RestorationTypeDesignModeCombination", typeof(VelleVan.Consts.SiERestorationTypeDesignModeCombination), typeof(SiCDentureConnectorRestorationInformation), new FrameworkPropertyMetadata(VelleVan.Consts.SiERestorationTypeDesignModeCombination.UNDEF));

		/// <summary>
		/// Gets or sets the <see cref="VelleVan.Consts.SiERestorationTypeDesignModeCombination"/> for an restoration.
		/// </summary>
		/// <value>
		/// The <see cref="VelleVan.Consts.SiERestorationTypeDesignModeCombination"/> for an restoration.
		/// </value>
		public VelleVan.Consts.SiERestorationTypeDesignModeCombination RestorationTypeDesignModeCombination
		{
			get { return (VelleVan.Consts.SiERestorationTypeDesignModeCombination)GetValue(RestorationTypeDesignModeCombinationProperty); }
			set { SetValue(RestorationTypeDesignModeCombinationProperty, value); }
		}
		#endregion

		#region RestorationType DP

		/// <summary>
		/// DataPerties for <see cref="RestorationType"/>
		/// </summary>
		public static readonly DependencyProperty RestorationTypeProperty = DependencyProperty.Register("RestorationType", typeof(VelleVan.Consts.EInterfaceRestorationType), typeof(SiCDentureConnectorRestorationInformation), new FrameworkPropertyMetadata(EInterfaceRestorationType.ResinDenture));

		/// <summary>
		/// Gets or sets the restoration type.
		/// </summary>
		/// <value>
		/// The restoration type.
		/// </value>
		public VelleVan.Consts.EInterfaceRestorationType RestorationType
		{
			get { return (VelleVan.Consts.EInterfaceRestorationType)GetValue(RestorationTypeProperty); }
			set { SetValue(RestorationTypeProperty, value); }
		}
		#endregion
		#endregion
		#region properties bound to virtual buckets

		/// <summary>
		/// Gets a <see cref="string"/> for <see cref="StartTooth" /> indicating whether the tooth number belongs to the upper or lower dental arch.
		/// </summary>
		/// <value>
		/// A <see cref="string"/> for <see cref="StartTooth" /> indicating whether the tooth number belongs to the upper or lower dental arch.
		/// </value>
		public string JawType
		{
			get
			{
				// A negative StartTooth wraps to a large unsigned value here.
				SiCOdontogramManager.SiEJawType xType = SiCommonGUI.Managers.SiCOdontogramManager.GetJawType((uint)StartTooth);
				// None yields an empty string; any other jaw type yields its enum name
				// followed by "Jaw".
				if (xType == SiCOdontogramManager.SiEJawType.None)
					return string.Empty;
				return xType.ToString() + "Jaw";
			}
		}

		/// <summary>
		/// Gets a value indication whether <see cref="StartTooth" /> is a dental number.
		/// </summary>
		/// <value>
		///   <c>true</c> if a dental number, otherwise <c>false</c>.
		/// </value>
		public bool HasToothNumber
		{
			get
			{
				// Like JawType, this looks only at StartTooth and ignores StopTooth.
				return SiCOdontogramManager.IsTooth(StartTooth);
			}
		}
		#endregion

		/// <summary>
		/// Gets the sort priority.
		/// </summary>
		/// <value>
		/// The sort priority.
		/// </value>
		public override int SortPriority
		{
			// Fixed for every denture connector; the order among entry kinds comes from comparing
			// this value with theirs.
			get { return 10; }
		}

		/// <summary>
		/// compares objects
		/// </summary>
		public override int CompareTo(object obj)
		{
			// Stays 0 when obj is neither a tooth nor an intermediate entry, leaving the sort
			// priority alone to decide.
			int toothNumberDifference = 0;
			// compare to tooth tooltip information objects
			if (obj is SiIToothElementInformation)
			{
				toothNumberDifference = SmartiesComparer.Compare(this.StartTooth, ((SiIToothElementInformation)obj).ToothNumber);
			}

			// comparison of intermediate tooltip infomation object objects
			if (obj is SiIIntermediateInformation)
			{
				// Runs after the tooth check, so an object implementing both interfaces is
				// compared by this result only.
				var tmp = ((SiIIntermediateInformation)obj);
				// An intermediate entry is keyed by its start and stop tooth together, so a span
				// from 14 to 16 gives 1416.
				toothNumberDifference = SmartiesComparer.Compare(StartTooth * 100 + StopTooth, tmp.StartTooth * 100 + tmp.StopTooth);
			}
			// obj must be a non-null SiCRestorationInformationBase; anything else makes this cast
			// or the property access throw.
			int sortPriorityDifference = ((SiCRestorationInformationBase)obj).SortPriority;
			// The priority difference and the tooth comparison are added, not applied one after
			// the other, so both always affect the result.
			return this.SortPriority - sortPriorityDifference + toothNumberDifference;
		}

		/// <summary>
		/// Updates the current instance with the passed infoamtion.
		/// </summary>
		/// <param name="info">Information used for update.</param>
		public override void Update(SiCRestorationInformationBase info)
		{
			// update base properties
			base.Update(info);

			// update specific properties
			var toothPontic = info as SiCDentureConnectorRestorationInformation;
			// Any other entry type updates only the base properties.
			if (toothPontic != null)
			{
				// Each value goes through its dependency property setter, so bindings see each
				// change on its own.
				this.StartTooth = toothPontic.StartTooth;
				this.StopTooth = toothPontic.StopTooth;
				this.RestorationTypeDesignModeCombination = toothPontic.RestorationTypeDesignModeCombination;
				this.RestorationType = toothPontic.RestorationType;
			}
		}
	}
}
