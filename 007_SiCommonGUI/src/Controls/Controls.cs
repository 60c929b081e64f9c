/*
 * Defines the button for one tooth in the tooth selector and a focus adorner. The button holds an
 * international tooth number. It refreshes its displayed number and tooltip data on Loaded and
 * whenever the odontogram changes, and it maps its SelectionState to a visual state of the same
 * name. Clicks never toggle the button. Instead they go to the enclosing SiCToothSelectorControl,
 * which is reached by walking the Parent chain. When the selector asks for it, a single click is
 * held back 200 ms so that a double click can cancel it. The adorner draws a rounded focus frame
 * around a visible element.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.Controls.ToothSelector;
using SiCommonGUI.Managers;
using FenraNo.Manager;
using System.Timers;
using System.Windows.Markup;

namespace SiCommonGUI.Controls
{
	/// <summary>
	/// Implements SiIOdontogramConsumer so the odontogram manager can notify it of scheme changes.
	/// It implements INotifyPropertyChanged because ToothToolTip is a plain CLR property whose
	/// changes bindings would otherwise not see.
	/// </summary>
	internal class SiCToothSelectorToothButtonControl : ToggleButton, Managers.SiIOdontogramConsumer, INotifyPropertyChanged
	{

		/// <summary>
		/// The default of -1 marks a button with no tooth assigned, and OnMouseDoubleClick ignores
		/// such buttons.
		/// </summary>
		public static readonly DependencyProperty ToothNumberProperty = DependencyProperty.Register(
			"ToothNumber",
			typeof(int),
			typeof(SiCToothSelectorToothButtonControl),
			new FrameworkPropertyMetadata(-1));

		public static readonly DependencyProperty ToothDescriptionProperty = DependencyProperty.Register(
			"ToothDescription",
			typeof(string),
			typeof(SiCToothSelectorToothButtonControl),
			new FrameworkPropertyMetadata(""));


		/// <summary>
		/// Every change runs SelectionStatePropertyChanged, which moves the control to the visual
		/// state named after the new enum member.
		/// </summary>
		public static readonly DependencyProperty SelectionStateProperty = DependencyProperty.Register(
			"SelectionState",
			typeof(SiESelectionStates),
			typeof(SiCToothSelectorToothButtonControl),
			new FrameworkPropertyMetadata(SiESelectionStates.NotSelected, SelectionStatePropertyChanged)
		);

		private static void SelectionStatePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			SiCToothSelectorToothButtonControl button = sender as SiCToothSelectorToothButtonControl;

			if (button != null)
			{
				button.UpdateVisualStates(true);
			}
		}

        /// <summary>
        /// For adding the Feature: Contralateral Copy
        /// </summary>
        public static readonly DependencyProperty CanContralateralCopyProperty = DependencyProperty.Register(
            "CanContralateralCopy",
            typeof(bool),
            typeof(SiCToothSelectorToothButtonControl),
            new FrameworkPropertyMetadata(false)
        );

        public bool CanContralateralCopy
        {
            get { return (bool)GetValue(CanContralateralCopyProperty); }
            set { SetValue(CanContralateralCopyProperty, value); }
        }

        public static readonly DependencyProperty CanBiogenRefProperty = DependencyProperty.Register(
            "CanBiogenRef",
            typeof(bool),
            typeof(SiCToothSelectorToothButtonControl),
            new FrameworkPropertyMetadata(false)
        );

		public bool CanBiogenRef {
			get { return (bool)GetValue(CanBiogenRefProperty);}
			set { SetValue(CanBiogenRefProperty, value);}
		}

		/// <summary>
		/// ApplyTemplate comes first so the template's visual state groups exist even before the
		/// first layout. GoToState then looks for a state named SelectionState.ToString(), for
		/// example NotSelected for the default.
		/// </summary>
		private void UpdateVisualStates(bool useTransitions)
		{
			ApplyTemplate();

			VisualStateManager.GoToState(this, SelectionState.ToString(), useTransitions);
		}

		/// <summary>
		/// Initializes a new instance of the SiCToothSelectorToothButtonControl class.
		/// </summary>
		public SiCToothSelectorToothButtonControl()
		{
			// The first description and tooltip are computed when the control loads. Later
			// refreshes arrive through OdontogramChanged.
			Loaded += new RoutedEventHandler(Control_Loaded);
		}

		private void Control_Loaded(object sender, RoutedEventArgs e)
		{
			ValidateToothDescription();
		}

		[Category("Tooth")]
		[Description("Tooth Number")]
		public int ToothNumber
		{
			get { return (int) GetValue(ToothNumberProperty); }
			set { SetValue(ToothNumberProperty, value); }
		}

		[Category("Tooth")]
		[Description("Tooth Description")]
		public string ToothDescription
		{
			get { return (string) GetValue(ToothDescriptionProperty); }
			set
			{
				SetValue(ToothDescriptionProperty, value);
			}
		}

		public SiCToolTipInfo ToothToolTip { get; set; }

		/// <summary>
		/// Gets or sets the selection state of the tooth.
		/// </summary>
		public SiESelectionStates SelectionState
		{
			get { return (SiESelectionStates) GetValue(SelectionStateProperty); }
			set { SetValue(SelectionStateProperty, value); }
		}

		protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
		{
			// Only buttons with an assigned tooth react. Stopping the pending timer drops the
			// delayed single click, so only the double-click handler reaches the selector.
			if (ToothNumber >= 0)
			{
				if (timerDoubleClick != null)
					timerDoubleClick.Stop();

				GetToothSelector().OnButtonDoubleClick(this);
			}

			e.Handled = true;
			base.OnMouseDoubleClick(e);
		}

		/// <summary>
		/// Created on the first delayed click and then reused. With AutoReset false, each Start
		/// fires Elapsed at most once.
		/// </summary>
		private Timer timerDoubleClick;

		protected override void OnClick()
		{
			// With the delay on, the click is reported only when the 200 ms timer elapses without
			// a double click stopping it. With the delay off, the selector is told at once.
			if (GetToothSelector().UseDoubleClickDelay)
			{
				if (timerDoubleClick == null)
				{
					timerDoubleClick = new Timer(200);
					timerDoubleClick.AutoReset = false;
					timerDoubleClick.Elapsed += TimerElapsed;
				}
				timerDoubleClick.Start();
				return;
			}
			GetToothSelector().OnButtonClick(this);
			return;
		}

		/// <summary>
		/// Left empty so clicking never flips IsChecked; the selected look comes only from
		/// SelectionState.
		/// </summary>
		protected override void OnToggle()
		{
		}

		public virtual void OdontogramChanged(SiEOdontogramType newOdontogram)
		{
			ValidateToothDescription();
		}

		/// <summary>
		/// System.Timers.Timer raises Elapsed on a thread-pool thread, so the selector's click
		/// handler is queued onto the button's dispatcher.
		/// </summary>
		private void TimerElapsed(object sender, ElapsedEventArgs e)
		{
			Dispatcher.BeginInvoke(new System.Action<SiCToothSelectorToothButtonControl>(GetToothSelector().OnButtonClick), this);
		}

		/// <summary>
		/// Assumes the button sits directly in a Canvas, inside a Viewbox, inside the selector
		/// control. Any other nesting makes a cast fail or leaves a Parent null.
		/// </summary>
		private SiCToothSelectorControl GetToothSelector()
		{
			return (SiCToothSelectorControl)((UserControl)((Viewbox)((Canvas)Parent).Parent).Parent);
		}

		/// <summary>
		/// Maps the stored international number to the active numbering scheme for display. It then
		/// builds tooltip data from the selector's restoration info for this tooth, or from the
		/// bare number when there is none. Both steps raise PropertyChanged so bindings refresh.
		/// </summary>
		internal void ValidateToothDescription()
		{
			//set the Tooth Description acording to Odontogram
			ToothDescription = SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((uint)ToothNumber).ToString();
			InvokePropertyChanged(new PropertyChangedEventArgs("ToothDescription"));

			SiSRestorationElementSelectionInfo info = SiCToothSelectorControl.GetRestorationElementInfo(this);
			ToothToolTip = info != null ? new SiCToolTipInfo(info) : new SiCToolTipInfo((uint)this.ToothNumber);
			InvokePropertyChanged(new PropertyChangedEventArgs("ToothToolTip"));
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public void InvokePropertyChanged(PropertyChangedEventArgs e)
		{
			if (PropertyChanged != null)

			{
				PropertyChanged(this, e);
			}
		}
	}

	/// <summary>
	/// Draws an outline 2.6 units wide with 6-unit corner radii over the element's full render
	/// size. The brush is looked up as an application resource at each render.
	/// </summary>
	public class FocusAdorner : Adorner
	{
		public FocusAdorner(UIElement element) : base(element)
		{
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			// Hidden or missing elements get no frame.
			if (AdornedElement != null && AdornedElement.IsVisible)
			{
				base.OnRender(drawingContext);
				SolidColorBrush brush = Application.Current.TryFindResource("IDB_MessageBox_ButtonFocous_BG") as SolidColorBrush;
				drawingContext.DrawRoundedRectangle(null, new Pen(brush, 2.6), new Rect(AdornedElement.RenderSize), 6, 6);
			}
		}
	}
}
