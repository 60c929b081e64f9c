/*
 * Keeps the cursor position, valid-area ellipse and manipulation state of a dartboard display in
 * sync with API messages. Incoming SiSDartboardInfo data from the
 * SiCAPIMessageGUIInsertionAxisLevel3 handler goes to Update, which copies in each coordinate
 * inside -1..1 while _ignoreValueChanges is set, so nothing is echoed back. Setting the cursor or
 * manipulation state anywhere else packs the values with GetDartboardInfo and posts them as a
 * SiCAPIMessageWFAInsertionAxisLevel3 message. The constructor registers for messages and Dispose
 * unregisters.
 */
namespace SiCommonGUI.ViewModel
{
	using System;
	using System.Windows;

	using VelleVan;
	using VelleVan.Consts;

	/// <summary>
	/// Base class for displaying items within a dartboard display.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Justification for not doing so...")]
	public class SiCInsertionAxisDartboardViewModel : SiCViewModelBase, IDisposable
	{
		#region public events ...

		public event EventHandler CursorPositionChanged;

		public event EventHandler ManipulationStateChanged;

		#endregion

		#region public properties ...

		private FenraNo.CustomControls.SiESliderState _manipulationState;

		public FenraNo.CustomControls.SiESliderState ManipulationState
		{
			get => _manipulationState;
			// This setter has no equality check, unlike the area properties. Every assignment,
			// even of the same state, raises PropertyChanged and ManipulationStateChanged, and may
			// post the current values.
			set
			{
				_manipulationState = value;
				OnPropertyChanged(nameof(ManipulationState));
				OnManipulationStateChanged();
			}
		}

		private Point _cursorPosition;

		public Point CursorPosition
		{
			get => _cursorPosition;
			// This setter works like ManipulationState: every assignment notifies and, outside
			// Update and the constructor, posts the values.
			set
			{
				_cursorPosition = value;
				OnPropertyChanged(nameof(CursorPosition));
				OnCursorPositionChanged();
			}
		}

		private Point _centerOfValidArea;

		public Point CenterOfValidArea
		{
			get => _centerOfValidArea;
			private set => SetField(ref _centerOfValidArea, value, nameof(CenterOfValidArea));
		}

		private double _radiusXOfValidArea;

		public double RadiusXOfValidArea
		{
			get => _radiusXOfValidArea;
			private set => SetField(ref _radiusXOfValidArea, value, nameof(RadiusXOfValidArea));
		}

		private double _radiusYOfValidArea;

		public double RadiusYOfValidArea
		{
			get => _radiusYOfValidArea;
			private set => SetField(ref _radiusYOfValidArea, value, nameof(RadiusYOfValidArea));
		}

		#endregion

		#region public constructor ...

		/// <summary>
		/// Default constructor.
		/// </summary>
		public SiCInsertionAxisDartboardViewModel()
		{
			// The flag keeps the CursorPosition and ManipulationState setters from posting a
			// message while the defaults are set. The area starts as a unit circle centred at the
			// origin.
			_ignoreValueChanges = true;
			ManipulationState = FenraNo.CustomControls.SiESliderState.Unknown;
			CursorPosition = new Point(0.0, 0.0);
			CenterOfValidArea = new Point(0.0, 0.0);
			RadiusXOfValidArea = 1.0;
			RadiusYOfValidArea = 1.0;
			_ignoreValueChanges = false;
			// Registration comes last, so no message reaches Update before the defaults exist.
			RegisterForMessages();
		}

		#endregion

		#region private callback methods ...

		private void OnMessageArrived(SiSDartboardInfo data)
		{
			Update(data);
		}

		/// <summary>
		/// Merges new coordinates into a copy of currentValue (Point is a struct). It returns null
		/// when neither coordinate is both usable and different, so callers skip the setter and its
		/// notifications. Example: current (0.2, 0.3) and new (5.0, 0.4) give (0.2, 0.4), because
		/// 5.0 is outside -1..1 and is ignored.
		/// </summary>
		private Point? UpdatePoint(Point currentValue, double newXValue, double newYValue)
		{
			Point newValue = currentValue;
			bool changed = false;
			if (!IsIgnore(newXValue) && newXValue != currentValue.X)
			{
				newValue.X = newXValue;
				changed = true;
			}
			if (!IsIgnore(newYValue) && newYValue != currentValue.Y)
			{
				newValue.Y = newYValue;
				changed = true;
			}
			return (changed) ? newValue : new Point?();
		}

		/// <summary>
		/// Values outside -1..1 mark a coordinate or radius as not sent. 1.0 and -1.0 themselves
		/// are still applied.
		/// </summary>
		private bool IsIgnore(double value)
			=> Math.Abs(value) > 1.0;

		/// <summary>
		/// Update the view model with new values.
		/// </summary>
		/// <param name="data">The new values</param>
		protected virtual void Update(SiSDartboardInfo data)
		{
			// With the flag set, assigning CursorPosition here raises CursorPositionChanged but
			// does not post the received values straight back. Incoming data never changes
			// ManipulationState.
			_ignoreValueChanges = true;

			var center = UpdatePoint(CenterOfValidArea, data.m_dCenterXOfValidArea, data.m_dCenterYOfValidArea);
			if (center.HasValue)
				CenterOfValidArea = center.Value;

			var cursor = UpdatePoint(CursorPosition, data.m_dCursorPositionX, data.m_dCursorPositionY);
			if (cursor.HasValue)
				CursorPosition = cursor.Value;

			// Radii follow the same -1..1 rule as coordinates, so a message can never set a radius
			// above 1.0.
			if (!IsIgnore(data.m_dRadiusXOfValidArea))
				RadiusXOfValidArea = data.m_dRadiusXOfValidArea;
			if (!IsIgnore(data.m_dRadiusYOfValidArea))
				RadiusYOfValidArea = data.m_dRadiusYOfValidArea;

			_ignoreValueChanges = false;
		}

		/// <summary>
		/// The values are posted first and CursorPositionChanged is raised afterwards. The post is
		/// skipped only while _ignoreValueChanges is set, but the event always fires.
		/// </summary>
		protected virtual void OnCursorPositionChanged()
		{
			if (!_ignoreValueChanges)
				SendCurrentValues();
			CursorPositionChanged?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void OnManipulationStateChanged()
		{
			if (!_ignoreValueChanges)
				SendCurrentValues();
			ManipulationStateChanged?.Invoke(this, EventArgs.Empty);
		}

		#endregion

		#region public methods ...

		/// <summary>
		/// Register for messages.
		/// </summary>
		public void RegisterForMessages()
		{
			// UnregisterMessages later passes a new delegate for the same method and instance,
			// which compares equal to this one.
			SiCAPIMessageHandler<SiSDartboardInfo>.MsgDelegate del = OnMessageArrived;
			SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIInsertionAxisLevel3))
				.Register(del);
		}

		/// <summary>
		/// Unregister from messages.
		/// </summary>
		public void UnregisterMessages()
		{
			SiCAPIMessageHandler<SiSDartboardInfo>.MsgDelegate del = OnMessageArrived;
			SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIInsertionAxisLevel3))
				.Unregister(del);
		}

		/// <summary>
		/// Get a strucot containing all information about a <c>SiSDartboard</c> instance.
		/// </summary>
		/// <returns>Structure containing all information about a <c>SiSDartboard</c> instance.</returns>
		public SiSDartboardInfo GetDartboardInfo()
		{
			var data = new SiSDartboardInfo();
			data.m_dCenterXOfValidArea = CenterOfValidArea.X;
			data.m_dCenterYOfValidArea = CenterOfValidArea.Y;
			data.m_dCursorPositionX = CursorPosition.X;
			data.m_dCursorPositionY = CursorPosition.Y;
			data.m_dRadiusXOfValidArea = RadiusXOfValidArea;
			data.m_dRadiusYOfValidArea = RadiusYOfValidArea;

			// Any state other than the four listed leaves m_eMouseEvent as the new
			// SiSDartboardInfo had it.
			switch (ManipulationState)
			{
				case FenraNo.CustomControls.SiESliderState.Unknown:
					data.m_eMouseEvent = VelleVan.Consts.SiERangeManipulation.Any;
					break;
				case FenraNo.CustomControls.SiESliderState.Moving:
					data.m_eMouseEvent = VelleVan.Consts.SiERangeManipulation.Moved;
					break;
				case FenraNo.CustomControls.SiESliderState.Down:
					data.m_eMouseEvent = VelleVan.Consts.SiERangeManipulation.Pressed;
					break;
				case FenraNo.CustomControls.SiESliderState.Up:
					data.m_eMouseEvent = VelleVan.Consts.SiERangeManipulation.Released;
					break;
			}

			return data;
		}

		private bool _ignoreValueChanges;

		public void SendCurrentValues()
		{
			SiSDartboardInfo data = GetDartboardInfo();
			SiCAPIMessageWFAInsertionAxisLevel3 message = new SiCAPIMessageWFAInsertionAxisLevel3(data);
			SiCAPIMessageManager.Instance.Post(message);
		}

		public void Dispose()
		{
			UnregisterMessages();
		}

		#endregion
	}
}
