/*
 * A WPF items control that edits one integer value through a text field and a slider from its
 * template, and keeps a resize bubble at a size remembered in user configuration. Text put into
 * CurrentText is first coerced (minus sign, decimal places), then parsed into CurrentValue. Each
 * change of CurrentValue posts a feature-point selection-list message with the value, Minimum,
 * Maximum and PrecisionValue, and writes the normalized text back. The same message is posted when
 * mouse capture leaves the control after a slider capture change, and when SliderValue is set with
 * a defined manipulation. The bubble size lives in the static _lastSize shared by all instances:
 * it is applied when BubbleRealSizeGrid is first set and saved on application exit if the bubble
 * was dragged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SiCommonGUI.Interfaces;
using FenraNo;
using FenraNo.CustomControls;
using VelleVan.Consts;
using static SiConfiguration.SiConfigConsts;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList.SmileDesign
{
	#region Template Definitions
	[TemplatePart(Name = "PART_SmileDesignBubble", Type = typeof(SiCResizeBubble))]
	[TemplatePart(Name = "PART_Slider", Type = typeof(SiCSlider))]
	#endregion

	public class SiCFeaturePointControl : ItemsControl, INotifyPropertyChanged
	{
		#region private fields

		/// <summary>
		/// Found in OnApplyTemplate and stays null if the template has no such part; SetSize and
		/// Current_Exit then do nothing.
		/// </summary>
		private SiCResizeBubble _currentResizeBubble;
		private const string _currentSliderName = "PART_Slider";
		private SiCSlider _currentSlider;

		/// <summary>
		/// Backing field for SliderValue, which is a plain CLR property that notifies through
		/// INotifyPropertyChanged rather than a dependency property.
		/// </summary>
		private SiSRangeInfo sliderValue = new SiSRangeInfo();

		/// <summary>
		/// Per-instance guard, so the stored size is applied to this bubble only the first time
		/// BubbleRealSizeGrid gets a non-null value.
		/// </summary>
		private bool _isConfigSizeLoad;

		#endregion

		#region public methods
		/// <summary>
		/// Looks up the template parts, subscribes to the slider and Application.Exit, and binds
		/// the data context to the shared SiCFeaturePointModel instance.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// From here on, the Unloaded and Loaded handlers take turns: each one removes itself
			// and registers the other.
			this.Unloaded += new RoutedEventHandler(OnUnloaded);

			_currentResizeBubble = GetTemplateChild("PART_SmileDesignBubble") as SiCResizeBubble;

			_currentSlider = GetTemplateChild(_currentSliderName) as SiCSlider;
			if (_currentSlider != null)
			{
				_currentSlider.IsMouseCaptureWithinChanged += OnSliderIsMouseCaptureWithinChanged;
			}

			this.DataContext = SiCFeaturePointModel.Instance;

			// Application.Current is null when no WPF Application object exists, for example in a
			// designer or test host, so the exit hook is skipped there.
			if (Application.Current != null)
			{
				Application.Current.Exit += Current_Exit;
			}

		}

		/// <summary>
		/// Undoes the subscriptions made in OnApplyTemplate. Otherwise the long-lived
		/// Application.Exit event would keep this control alive after it leaves the tree.
		/// OnLoaded makes them again when the control is loaded again.
		/// </summary>
		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			this.Unloaded -= new RoutedEventHandler(OnUnloaded);
			this.Loaded -= new RoutedEventHandler(OnLoaded);
			// Removing the handler before adding it keeps at most one Loaded handler, even if
			// Unloaded fires more than once.
			this.Loaded += new RoutedEventHandler(OnLoaded);

			if (_currentSlider != null)
			{
				_currentSlider.IsMouseCaptureWithinChanged -= OnSliderIsMouseCaptureWithinChanged;
			}

			if (Application.Current != null)
			{
				Application.Current.Exit -= Current_Exit;
			}
		}

		/// <summary>
		/// Makes the subscriptions of OnApplyTemplate again after an unload.
		/// </summary>
		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			this.Loaded -= new RoutedEventHandler(OnLoaded);
			this.Unloaded -= new RoutedEventHandler(OnUnloaded);
			this.Unloaded += new RoutedEventHandler(OnUnloaded);

			if (_currentSlider != null)
			{
				// The minus-then-plus pattern keeps a single subscription when Loaded runs without
				// a preceding unload.
				_currentSlider.IsMouseCaptureWithinChanged -= OnSliderIsMouseCaptureWithinChanged;
				_currentSlider.IsMouseCaptureWithinChanged += OnSliderIsMouseCaptureWithinChanged;
			}

			if (Application.Current != null)
			{
				Application.Current.Exit -= Current_Exit;
				Application.Current.Exit += Current_Exit;
			}
		}

		/// <summary>
		/// Fires on every capture change of the slider, but checks this control's own
		/// IsMouseCaptureWithin. It posts only once no element inside the control holds the mouse
		/// capture, sending the current value together with Minimum, Maximum and PrecisionValue.
		/// </summary>
		private void OnSliderIsMouseCaptureWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (!IsMouseCaptureWithin)
			{
				SiSMessageWFASelectionListData selectionListData = new SiSMessageWFASelectionListData();
				selectionListData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.si_SELECTIONLIST_FEATUREPOINTS);
				selectionListData.m_FeaturePointInfo = new SiSFeaturePointInfo();
				selectionListData.m_FeaturePointInfo.m_eFeaturePoint = SiEFeaturePoint.si_FEATURE_POINT_UNDEFINED;

				SiSRangeInfo sliderRange = new SiSRangeInfo();
				sliderRange.m_dValue = CurrentValue;
				sliderRange.m_dMinimum = Minimum;
				sliderRange.m_dMaximum = Maximum;
				sliderRange.m_iPrecision = PrecisionValue;
				// Unlike CurrentValueChanged, which leaves the manipulation kind at its default,
				// this message is tagged with si_MOUSEDOUBLECLICK.
				sliderRange.m_eRangeManipulation = SiERangeManipulation.si_MOUSEDOUBLECLICK;

				selectionListData.m_FeaturePointInfo.m_InterocularDistance = sliderRange;

				new SiCAPIMessageWFASelectionListLevel2(selectionListData).Post();
			}
		}

		/// <summary>
		/// Registers every dependency property with its default and callbacks, and seeds the static
		/// size cache.
		/// </summary>
		static SiCFeaturePointControl()
		{
			BubbleRealSizeGridProperty = DependencyProperty.Register("BubbleRealSizeGrid", typeof(FrameworkElement), typeof(SiCFeaturePointControl),
				new FrameworkPropertyMetadata(null, new PropertyChangedCallback(BubbleRealSizeGridChanged)));


			RangeInfoInterocularDistancerProperty = DependencyProperty.Register("RangeInfoInterocularDistance", typeof(SiSRangeInfo), typeof(SiCFeaturePointControl),
				new PropertyMetadata(new SiSRangeInfo()));

			UnitInSliderTextBoxVisibilityProperty = DependencyProperty.Register("UnitInSliderTextBoxVisibility", typeof(Visibility), typeof(SiCFeaturePointControl),
				new FrameworkPropertyMetadata(Visibility.Collapsed));

			UnitProperty = DependencyProperty.Register("Unit", typeof(string), typeof(SiCFeaturePointControl),
				new PropertyMetadata(string.Empty, new PropertyChangedCallback(UnitChanged)));

			// Defaults to 0, so CurrentTextCoerceValue cuts every decimal part until a precision
			// is set.
			PrecisionValuetProperty = DependencyProperty.Register("PrecisionValue", typeof(int), typeof(SiCFeaturePointControl),
				new PropertyMetadata(0));

			ShowInterocularDistanceSliderProperty = DependencyProperty.Register("ShowInterocularDistanceSlider", typeof(bool), typeof(SiCFeaturePointControl),
				new PropertyMetadata(false));

			IsValueOutOfRangeProperty = DependencyProperty.Register("IsValueOutOfRange", typeof(bool), typeof(SiCFeaturePointControl),
				new FrameworkPropertyMetadata(false));

			CurrentTextProperty = DependencyProperty.Register("CurrentText", typeof(string), typeof(SiCFeaturePointControl),
				new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(CurrentTextChanged), new CoerceValueCallback(CurrentTextCoerceValue)));

			CurrentValueProperty = DependencyProperty.Register("CurrentValue", typeof(int), typeof(SiCFeaturePointControl),
				new FrameworkPropertyMetadata(0, new PropertyChangedCallback(CurrentValueChanged)));

			MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(SiCFeaturePointControl),
				new FrameworkPropertyMetadata(0d));

			// With the defaults Minimum 0 and Maximum 1, any CurrentValue above 1 makes
			// IsValueOutOfRange true until Maximum is set.
			MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(SiCFeaturePointControl),
				new FrameworkPropertyMetadata(1d));

			FeaturePointHeaderProperty = DependencyProperty.Register("FeaturePointHeader", typeof(string), typeof(SiCFeaturePointControl),
				new PropertyMetadata(null));

			FeaturePointHelpTextProperty = DependencyProperty.Register("FeaturePointHelpText", typeof(string), typeof(SiCFeaturePointControl),
				new UIPropertyMetadata(null));

			ShowLeftCornerOfEyeProperty = DependencyProperty.Register("ShowLeftCornerOfEye", typeof(bool), typeof(SiCFeaturePointControl),
				new UIPropertyMetadata(false));

			ShowRightCornerOfEyeProperty = DependencyProperty.Register("ShowRightCornerOfEye", typeof(bool), typeof(SiCFeaturePointControl),
				new UIPropertyMetadata(false));

			ShowTipOfNoseProperty = DependencyProperty.Register("ShowTipOfNose", typeof(bool), typeof(SiCFeaturePointControl),
				new UIPropertyMetadata(false));

			ShowLeftEarlobeProperty = DependencyProperty.Register("ShowLeftEarlobe", typeof(bool), typeof(SiCFeaturePointControl),
				new UIPropertyMetadata(false));

			ShowRightEarlobeProperty = DependencyProperty.Register("ShowRightEarlobe", typeof(bool), typeof(SiCFeaturePointControl),
				new UIPropertyMetadata(false));

			ShowLeftCornerOfMouthProperty = DependencyProperty.Register("ShowLeftCornerOfMouth", typeof(bool), typeof(SiCFeaturePointControl),
				new UIPropertyMetadata(false));

			ShowRightCornerOfMouthProperty = DependencyProperty.Register("ShowRightCornerOfMouth", typeof(bool), typeof(SiCFeaturePointControl),
				new UIPropertyMetadata(false));

			ShowUpperLipHalfProperty = DependencyProperty.Register("ShowUpperLipHalf", typeof(bool), typeof(SiCFeaturePointControl),
				new UIPropertyMetadata(false));

			ShowLowerLipHalfProperty = DependencyProperty.Register("ShowLowerLipHalf", typeof(bool), typeof(SiCFeaturePointControl),
				new UIPropertyMetadata(false));

			ShowUpperLipQuarterProperty = DependencyProperty.Register("ShowUpperLipQuarter", typeof(bool), typeof(SiCFeaturePointControl),
				new UIPropertyMetadata(false));

			ShowLowerLipQuarterProperty = DependencyProperty.Register("ShowLowerLipQuarter", typeof(bool), typeof(SiCFeaturePointControl),
				new UIPropertyMetadata(false));

			ShowUpperLipThreeQuarterProperty = DependencyProperty.Register("ShowUpperLipThreeQuarter", typeof(bool), typeof(SiCFeaturePointControl),
				new UIPropertyMetadata(false));

			ShowLowerLipThreeQuarterProperty = DependencyProperty.Register("ShowLowerLipThreeQuarter", typeof(bool), typeof(SiCFeaturePointControl),
				new UIPropertyMetadata(false));

			ShowLeftSideOfFaceProperty = DependencyProperty.Register("ShowLeftSideOfFace", typeof(bool), typeof(SiCFeaturePointControl),
				new UIPropertyMetadata(false));

			ShowRightSideOfFaceProperty = DependencyProperty.Register("ShowRightSideOfFace", typeof(bool), typeof(SiCFeaturePointControl),
				new UIPropertyMetadata(false));

			ShowChinProperty = DependencyProperty.Register("ShowChin", typeof(bool), typeof(SiCFeaturePointControl),
				new UIPropertyMetadata(false));

			ShowInterocularDistanceProperty = DependencyProperty.Register("ShowInterocularDistance", typeof(bool), typeof(SiCFeaturePointControl),
				new UIPropertyMetadata(false));

			// The fields below have no initializers, so they get their values here. An empty
			// _lastSize makes the first LoadSize call read the configuration.
			DefaultSize = new Size(400, 500);
			_lastSize = Size.Empty;

			// Makes WPF look up the default style and template keyed by this type.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCFeaturePointControl), new FrameworkPropertyMetadata(typeof(SiCFeaturePointControl)));
		}

		public FrameworkElement BubbleRealSizeGrid
		{
			get
			{
				return (FrameworkElement)GetValue(BubbleRealSizeGridProperty);
			}

			set
			{
				SetValue(BubbleRealSizeGridProperty, value);
			}
		}

		/// <summary>
		/// Only a non-null new value triggers sizing, so clearing the property leaves the bubble as
		/// it is.
		/// </summary>
		private static void BubbleRealSizeGridChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var sFeaturePointModel = sender as SiCFeaturePointControl;
			if (args.NewValue != null)
			{
				sFeaturePointModel.SetBubbleSize();
			}
		}

		/// <summary>
		/// Takes effect only when the template has already supplied the bubble. The flag is set
		/// either way, so a later call on this instance does not load or apply the size again.
		/// </summary>
		private void SetBubbleSize()
		{
			if (_isConfigSizeLoad == false)
			{
				_isConfigSizeLoad = true;
				Size size = LoadSize();
				SetSize(size);
			}
		}

		public SiSRangeInfo RangeInfoInterocularDistance
		{
			get
			{
				return (SiSRangeInfo)GetValue(RangeInfoInterocularDistancerProperty);
			}

			set
			{
				SetValue(RangeInfoInterocularDistancerProperty, value);
			}
		}

		/// <summary>
		/// Setting a different value raises PropertyChanged, and when its manipulation is defined
		/// it also posts the selection-list message.
		/// </summary>
		public SiSRangeInfo SliderValue
		{
			get
			{
				return sliderValue;
			}

			set
			{
				if (sliderValue != value)
				{
					sliderValue = value;

					InvokePropertyChanged(new PropertyChangedEventArgs("SliderValue"));

					// With si_RANGE_UNDEFINED only PropertyChanged is raised and no message is
					// posted.
					if (SliderValue.m_eRangeManipulation != SiERangeManipulation.si_RANGE_UNDEFINED)
					{
						SiSMessageWFASelectionListData selectionListData = new SiSMessageWFASelectionListData();
						selectionListData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.si_SELECTIONLIST_FEATUREPOINTS);
						selectionListData.m_FeaturePointInfo = new SiSFeaturePointInfo();
						selectionListData.m_FeaturePointInfo.m_eFeaturePoint = SiEFeaturePoint.si_FEATURE_POINT_UNDEFINED;
						// The message carries the SliderValue object itself instead of a new
						// SiSRangeInfo built from Minimum, Maximum and PrecisionValue.
						selectionListData.m_FeaturePointInfo.m_InterocularDistance = SliderValue;

						new SiCAPIMessageWFASelectionListLevel2(selectionListData).Post();
					}
				}
			}
		}

		[Browsable(true)]
		[Category("Evvovik")]
		[Description("Steuert ob das Unit im SliderTextBox sichtbar sein soll")]
		public Visibility UnitInSliderTextBoxVisibility
		{
			get
			{
				return (Visibility)GetValue(UnitInSliderTextBoxVisibilityProperty);
			}

			set
			{
				SetValue(UnitInSliderTextBoxVisibilityProperty, value);
			}
		}

		public string Unit
		{
			get
			{
				return (string)GetValue(UnitProperty);
			}

			set
			{
				SetValue(UnitProperty, value);
			}
		}

		/// <summary>
		/// Appends the new unit to CurrentText, but only when the unit is shown in the text box,
		/// CurrentText is not null and does not already contain it. Example: CurrentText "62" and
		/// Unit "mm" gives "62 mm".
		/// </summary>
		private static void UnitChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var featurePointControl = sender as SiCFeaturePointControl;
			if (featurePointControl == null || featurePointControl.UnitInSliderTextBoxVisibility != Visibility.Visible)
			{
				return;
			}

			if (featurePointControl.CurrentText == null || !(args.NewValue is string))
			{
				return;
			}

			// string.Contains returns true for an empty string, so an empty unit never appends a
			// trailing space.
			if (featurePointControl.CurrentText.Contains(args.NewValue as string))
			{
				return;
			}

			featurePointControl.CurrentText = featurePointControl.CurrentText + " " + args.NewValue?.ToString();
		}

		public int PrecisionValue
		{
			get
			{
				return (int)GetValue(PrecisionValuetProperty);
			}

			set
			{
				SetValue(PrecisionValuetProperty, value);
			}
		}

		public bool ShowInterocularDistanceSlider
		{
			get
			{
				return (bool)GetValue(ShowInterocularDistanceSliderProperty);
			}

			set
			{
				SetValue(ShowInterocularDistanceSliderProperty, value);
			}
		}

		[Browsable(true)]
		[Category("Evvovik")]
		[Description("Prüft ob CurrentValue außer Reichweite ist.")]
		public bool IsValueOutOfRange
		{
			get
			{
				return (bool)GetValue(IsValueOutOfRangeProperty);
			}

			set
			{
				SetValue(IsValueOutOfRangeProperty, value);
			}
		}

		[Browsable(true)]
		[Category("Evvovik")]
		[Description("Gibt den aktuellen Wert der Slider TextBox an.")]
		public string CurrentText
		{
			get
			{
				return (string)GetValue(CurrentTextProperty);
			}

			set
			{
				SetValue(CurrentTextProperty, value);
			}
		}

		/// <summary>
		/// Turns edited text into CurrentValue. It strips the unit suffix, accepts comma or dot as
		/// the decimal separator, parses with the invariant culture, and truncates the result to
		/// int. Example: "62,7 mm" with Unit "mm" gives 62.
		/// </summary>
		private static void CurrentTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var sFeaturePointModel = sender as SiCFeaturePointControl;
			double precValInDouble = Double.NaN;
			double precText = Double.NaN;
			bool valTryResult = false;
			bool precValTryResult = false;
			string precVal = null;
			string val = null;

			if (args.NewValue != null)
			{
				val = args.NewValue.ToString();
				// The unit is cut only when it appears after the first character. An empty Unit
				// gives index 0, so nothing is cut.
				int index = val.IndexOf(sFeaturePointModel.Unit);
				if (index > 0)
				{
					val = val.Remove(index);
					val = val.Trim();
				}
				// Unparsable text, such as "" or "abc", leaves CurrentValue unchanged.
				valTryResult = Double.TryParse(val.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out precText);
			}

			if (args.OldValue != null)
			{
				precVal = args.OldValue.ToString();
				int index = precVal.IndexOf(sFeaturePointModel.Unit);
				if (index > 0)
				{
					precVal = precVal.Remove(index);
					precVal = precVal.Trim();
				}
				precValTryResult = Double.TryParse(precVal.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out precValInDouble);
			}

			if (valTryResult && !Double.IsNaN(precText))
			{
				if (precValTryResult && precValInDouble != Double.NaN)
				{
					// Example: the old text "62.5" is edited to "62." or "62.0". The new value 62
					// is whole while the old one was not, and the text still holds a separator, so
					// CurrentValue is not updated and the half-typed text is not rewritten by
					// CurrentValueChanged.
					if (precValInDouble != Math.Floor(precValInDouble) && precText == Math.Floor(precText))
					{
						if (args.NewValue.ToString().Contains(",") || args.NewValue.ToString().Contains("."))
						{
							return;
						}
					}
				}

				// Truncating cast: "62.7" becomes 62. If CurrentValue already was 62, no change
				// callback runs and the text keeps its decimals.
				sFeaturePointModel.CurrentValue = (int)precText;
			}
		}

		/// <summary>
		/// Runs before CurrentTextChanged and trims the raw text. Minus signs are handled according
		/// to Minimum, and digits after the separator are limited to PrecisionValue. Non-string
		/// values pass through unchanged.
		/// </summary>
		private static object CurrentTextCoerceValue(DependencyObject sender, object baseValue)
		{
			object value = baseValue;

			var sFieaturePointModell = sender as SiCFeaturePointControl;

			if (baseValue is string)
			{
				string Zehnerstelle = string.Empty;
				string precision = baseValue.ToString();

				int index;
				bool tryResult = false;
				double doubleValue = Double.NaN;

				// When both a comma and a dot are present, the comma is taken as the decimal
				// separator.
				if (precision.Contains(","))
				{
					Zehnerstelle = ",";
				}
				else if (precision.Contains("."))
				{
					Zehnerstelle = ".";
				}

				// Every minus sign is removed, and one is put back at the front only if Minimum is
				// negative. Example: "5-" with Minimum -10 gives "-5"; "-5" with Minimum 0 gives
				// "5".
				if (precision.Contains("-"))
				{
					String newString = precision.Replace("-", "");
					value = newString;
					if (sFieaturePointModell.Minimum < 0)
					{
						value = newString.Insert(0, "-");
					}
					precision = (string)value;
				}

				if (!string.IsNullOrEmpty(Zehnerstelle))
				{
					index = precision.IndexOf(Zehnerstelle);
					// With precision 0 the text is cut at the separator: "62,7" becomes "62".
					if (sFieaturePointModell.PrecisionValue == 0)
					{
						value = precision.Substring(0, index);
					}
					else if (index + sFieaturePointModell.PrecisionValue + 1 <= precision.Length)
					{
						// if the string contains too much nr behind the comma
						precision = precision.Substring(0, index + sFieaturePointModell.PrecisionValue + 1);
						// Example: with precision 1, "62.75" has its separator at index 2, and
						// 2+1+1=4 fits the length 5, so the text becomes "62.7". Text with fewer
						// decimals than the precision is kept. This parse uses the current
						// culture; if it fails, the untruncated text is kept.
						tryResult = Double.TryParse(precision, out doubleValue);
						if (tryResult)
						{
							value = precision;
						}
					}
				}
			}
			return value;
		}

		[Browsable(true)]
		[Category("Evvovik")]
		[Description("Gibt den aktuellen Wert des Sliders an.")]
		public int CurrentValue
		{
			get
			{
				return (int)GetValue(CurrentValueProperty);
			}

			set
			{
				SetValue(CurrentValueProperty, value);
			}
		}

		/// <summary>
		/// Posts the new value with Minimum, Maximum and PrecisionValue, then writes CurrentText as
		/// the whole number, plus the unit when the unit is visible.
		/// </summary>
		private static void CurrentValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			if (args.NewValue != args.OldValue)
			{
				var featurePointControl = sender as SiCFeaturePointControl;

				SiSMessageWFASelectionListData selectionListData = new SiSMessageWFASelectionListData();
				selectionListData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.si_SELECTIONLIST_FEATUREPOINTS);
				selectionListData.m_FeaturePointInfo = new SiSFeaturePointInfo();
				selectionListData.m_FeaturePointInfo.m_eFeaturePoint = SiEFeaturePoint.si_FEATURE_POINT_UNDEFINED;

				SiSRangeInfo sliderRange = new SiSRangeInfo();
				sliderRange.m_dValue = (int)args.NewValue;
				sliderRange.m_dMinimum = featurePointControl.Minimum;
				sliderRange.m_dMaximum = featurePointControl.Maximum;
				sliderRange.m_iPrecision = featurePointControl.PrecisionValue;

				selectionListData.m_FeaturePointInfo.m_InterocularDistance = sliderRange;

				new SiCAPIMessageWFASelectionListLevel2(selectionListData).Post();

				// Example: 63 with Unit "mm" visible gives "63 mm". CurrentTextChanged parses this
				// back to 63, and because that equals the current value the round trip ends there.
				if (featurePointControl.UnitInSliderTextBoxVisibility == Visibility.Visible)
				{
					featurePointControl.CurrentText = args.NewValue.ToString() + " " + featurePointControl.Unit;
				}
				else
				{
					featurePointControl.CurrentText = args.NewValue.ToString();
				}
			}
		}

		[Browsable(true)]
		[Category("Evvovik")]
		[Description("Gibt den minimalen Wert des Sliders an.")]
		public double Minimum
		{
			get
			{
				return (double)GetValue(MinimumProperty);
			}

			set
			{
				SetValue(MinimumProperty, value);
			}
		}

		[Browsable(true)]
		[Category("Evvovik")]
		[Description("Gibt den Maximalwert des Sliders an.")]
		public double Maximum
		{
			get
			{
				return (double)GetValue(MaximumProperty);
			}

			set
			{
				SetValue(MaximumProperty, value);
			}
		}

		public string FeaturePointHeader
		{
			get
			{
				return (string)GetValue(FeaturePointHeaderProperty);
			}

			set
			{
				SetValue(FeaturePointHeaderProperty, value);
			}
		}

		public string FeaturePointHelpText
		{
			get
			{
				return (string)GetValue(FeaturePointHelpTextProperty);
			}

			set
			{
				SetValue(FeaturePointHelpTextProperty, value);
			}
		}

		/// <summary>
		/// This flag and the Show* flags that follow are plain bool properties with no callbacks,
		/// and nothing in this class reads them.
		/// </summary>
		public bool ShowLeftCornerOfEye
		{
			get
			{
				return (bool)GetValue(ShowLeftCornerOfEyeProperty);
			}

			set
			{
				SetValue(ShowLeftCornerOfEyeProperty, value);
			}
		}

		public bool ShowRightCornerOfEye
		{
			get
			{
				return (bool)GetValue(ShowRightCornerOfEyeProperty);
			}

			set
			{
				SetValue(ShowRightCornerOfEyeProperty, value);
			}
		}

		public bool ShowTipOfNose
		{
			get
			{
				return (bool)GetValue(ShowTipOfNoseProperty);
			}

			set
			{
				SetValue(ShowTipOfNoseProperty, value);
			}
		}

		public bool ShowLeftEarlobe
		{
			get
			{
				return (bool)GetValue(ShowLeftEarlobeProperty);
			}

			set
			{
				SetValue(ShowLeftEarlobeProperty, value);
			}
		}

		public bool ShowRightEarlobe
		{
			get
			{
				return (bool)GetValue(ShowRightEarlobeProperty);
			}

			set
			{
				SetValue(ShowRightEarlobeProperty, value);
			}
		}

		public bool ShowLeftCornerOfMouth
		{
			get
			{
				return (bool)GetValue(ShowLeftCornerOfMouthProperty);
			}

			set
			{
				SetValue(ShowLeftCornerOfMouthProperty, value);
			}
		}

		public bool ShowRightCornerOfMouth
		{
			get
			{
				return (bool)GetValue(ShowRightCornerOfMouthProperty);
			}

			set
			{
				SetValue(ShowRightCornerOfMouthProperty, value);
			}
		}

		public bool ShowUpperLipHalf
		{
			get
			{
				return (bool)GetValue(ShowUpperLipHalfProperty);
			}

			set
			{
				SetValue(ShowUpperLipHalfProperty, value);
			}
		}

		public bool ShowLowerLipHalf
		{
			get
			{
				return (bool)GetValue(ShowLowerLipHalfProperty);
			}

			set
			{
				SetValue(ShowLowerLipHalfProperty, value);
			}
		}

		public bool ShowUpperLipQuarter
		{
			get
			{
				return (bool)GetValue(ShowUpperLipQuarterProperty);
			}

			set
			{
				SetValue(ShowUpperLipQuarterProperty, value);
			}
		}

		public bool ShowLowerLipQuarter
		{
			get
			{
				return (bool)GetValue(ShowLowerLipQuarterProperty);
			}

			set
			{
				SetValue(ShowLowerLipQuarterProperty, value);
			}
		}

		public bool ShowUpperLipThreeQuarter
		{
			get
			{
				return (bool)GetValue(ShowUpperLipThreeQuarterProperty);
			}

			set
			{
				SetValue(ShowUpperLipThreeQuarterProperty, value);
			}
		}

		public bool ShowLowerLipThreeQuarter
		{
			get
			{
				return (bool)GetValue(ShowLowerLipThreeQuarterProperty);
			}

			set
			{
				SetValue(ShowLowerLipThreeQuarterProperty, value);
			}
		}

		public bool ShowLeftSideOfFace
		{
			get
			{
				return (bool)GetValue(ShowLeftSideOfFaceProperty);
			}

			set
			{
				SetValue(ShowLeftSideOfFaceProperty, value);
			}
		}

		public bool ShowRightSideOfFace
		{
			get
			{
				return (bool)GetValue(ShowRightSideOfFaceProperty);
			}

			set
			{
				SetValue(ShowRightSideOfFaceProperty, value);
			}
		}

		public bool ShowChin
		{
			get
			{
				return (bool)GetValue(ShowChinProperty);
			}

			set
			{
				SetValue(ShowChinProperty, value);
			}
		}

		public bool ShowInterocularDistance
		{
			get
			{
				return (bool)GetValue(ShowInterocularDistanceProperty);
			}

			set
			{
				SetValue(ShowInterocularDistanceProperty, value);
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The handler is copied to a local so that an unsubscription between the null check and
		/// the call cannot null it out.
		/// </summary>
		public void InvokePropertyChanged(PropertyChangedEventArgs args)
		{
			PropertyChangedEventHandler temp = PropertyChanged;
			if (temp != null)
			{
				temp(this, args);
			}
		}

		/// <summary>
		/// Keeps IsValueOutOfRange in step whenever CurrentValue, Minimum or Maximum changes,
		/// whichever of them is set last. Example: Minimum 20, Maximum 80, CurrentValue 90 gives
		/// true.
		/// </summary>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			string propertyName = e.Property.Name;

			if (propertyName.Equals(CurrentValueProperty.Name) ||
				propertyName.Equals(MinimumProperty.Name) ||
				propertyName.Equals(MaximumProperty.Name))
			{
				IsValueOutOfRange = CurrentValue < Minimum || CurrentValue > Maximum;
			}
		}

		/// <summary>
		/// The size is saved only when the grid and the bubble exist and the bubble reports
		/// IsDragged. It stores the grid's rendered size.
		/// </summary>
		private void Current_Exit(object sender, ExitEventArgs e)
		{
			if (BubbleRealSizeGrid != null && _currentResizeBubble != null && _currentResizeBubble.IsDragged)
			{
				SaveSize(BubbleRealSizeGrid.RenderSize);
			}
		}

		/// <summary>
		/// The first call reads the user configuration, with DefaultSize as the fallback, and
		/// caches the result in the static _lastSize. Later calls, from any instance, return the
		/// cache without reading the configuration.
		/// </summary>
		private static Size LoadSize()
		{
			Size size;
			try
			{
				if (_lastSize.IsEmpty)
				{
					size = SiCommonGUI.Helpers.SiCConfigSizeHelper.LoadSizeFromConfigurationManager
						(DefaultSize, ConfigScopes.UserConfigScope, ConfigSection.ExtAppMainWindow);
					return _lastSize = size;
				}
				else
				{
					return _lastSize;
				}
			}
			catch
			{
				// Any exception while loading caches DefaultSize, so the configuration is not read
				// again.
				return _lastSize = DefaultSize;
			}
		}

		/// <summary>
		/// Writes to the configuration only when the size differs from the cache. The cache is
		/// updated first, so later LoadSize calls return the saved size.
		/// </summary>
		private static void SaveSize(Size size)
		{
			if (size != _lastSize)
			{
				_lastSize = size;

				SiCommonGUI.Helpers.SiCConfigSizeHelper.SaveSize(_lastSize, ConfigScopes.UserConfigScope, ConfigSection.ExtAppMainWindow);
			}
		}

		private void SetSize(Size size)
		{
			if (_currentResizeBubble != null)
			{
				_currentResizeBubble.SetRealSize(size, false, 0);
			}
		}

		/// <summary>
		/// The 400 x 500 fallback size set in the static constructor, used when the configuration
		/// has no size or cannot be read.
		/// </summary>
		private static Size DefaultSize;
		/// <summary>
		/// Size.Empty until the first load; shared by every instance of this control.
		/// </summary>
		private static Size _lastSize;
		#endregion //public methods

		#region public properties
		#endregion

		#region dependency properties

		public static readonly DependencyProperty BubbleRealSizeGridProperty;
		public static readonly DependencyProperty RangeInfoInterocularDistancerProperty;
		public static readonly DependencyProperty UnitInSliderTextBoxVisibilityProperty;
		public static readonly DependencyProperty UnitProperty;
		public static readonly DependencyProperty PrecisionValuetProperty;
		public static readonly DependencyProperty ShowInterocularDistanceSliderProperty;
		public static readonly DependencyProperty IsValueOutOfRangeProperty;
		public static readonly DependencyProperty CurrentTextProperty;
		public static readonly DependencyProperty CurrentValueProperty;
		public static readonly DependencyProperty MinimumProperty;
		public static readonly DependencyProperty MaximumProperty;
		public static readonly DependencyProperty FeaturePointHeaderProperty;
		public static readonly DependencyProperty FeaturePointHelpTextProperty;
		public static readonly DependencyProperty ShowLeftCornerOfEyeProperty;
		public static readonly DependencyProperty ShowRightCornerOfEyeProperty;
		public static readonly DependencyProperty ShowTipOfNoseProperty;
		public static readonly DependencyProperty ShowLeftEarlobeProperty;
		public static readonly DependencyProperty ShowRightEarlobeProperty;
		public static readonly DependencyProperty ShowLeftCornerOfMouthProperty;
		public static readonly DependencyProperty ShowRightCornerOfMouthProperty;
		public static readonly DependencyProperty ShowUpperLipHalfProperty;
		public static readonly DependencyProperty ShowLowerLipHalfProperty;
		public static readonly DependencyProperty ShowUpperLipQuarterProperty;
		public static readonly DependencyProperty ShowLowerLipQuarterProperty;
		public static readonly DependencyProperty ShowUpperLipThreeQuarterProperty;
		public static readonly DependencyProperty ShowLowerLipThreeQuarterProperty;
		public static readonly DependencyProperty ShowLeftSideOfFaceProperty;
		public static readonly DependencyProperty ShowRightSideOfFaceProperty;
		public static readonly DependencyProperty ShowChinProperty;
		public static readonly DependencyProperty ShowInterocularDistanceProperty;
		#endregion //dependency properties
	}
}
