/*
 * Presents a dock icon as a button by driving an inner DockIcon control's template parts and
 * visual states. The current icon brush, held in _iconBrush, is painted into named Rectangle parts
 * whose names end in "45". A brush change paints the back rectangle, enters MorphStateBack, then
 * MorphCompleted copies the back fill and label to the front and returns to MorphStateFront. The
 * Selected, GroupMode, Highlight and Size property callbacks all funnel into UpdateVisualStates,
 * while notification and flash setters map enum values straight to named states. Loaded registers
 * the click handler and paints the front rectangle, and Unloaded unregisters the handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;

using VelleVan.Consts;
using FenraNo;
using FenraNo.CustomControls;
using FenraNo.Helper;
using FenraNo.Manager;

namespace SiCommonGUI.Controls
{
	/// <summary>
	/// Interaction logic for SiCDockIconPresenterControl.xaml
	/// </summary>
	public partial class SiCDockIconPresenterControl : ButtonBase
	{
		protected enum EDefaulIcon
		{
			IDI_DummyIcon
		}

		public enum EDockIconPresenterSize
		{
			Size45 = 45
		}

		public static readonly DependencyProperty GroupModeProperty = DependencyProperty.Register("GroupMode", typeof(SiEGroupMode), typeof(SiCDockIconPresenterControl), new FrameworkPropertyMetadata(SiEGroupMode.UnGrouped, GroupModeChanged));
		public static readonly DependencyProperty SelectedProperty = DependencyProperty.Register("Selected", typeof(bool), typeof(SiCDockIconPresenterControl), new FrameworkPropertyMetadata(false, SelectedPropertyChanged));
		public static readonly DependencyProperty HighlightProperty = DependencyProperty.Register("Highlight", typeof(bool), typeof(SiCDockIconPresenterControl), new FrameworkPropertyMetadata(false, HighlightPropertyChanged));
		/// <summary>
		/// Registered under the name "Size" to match the CLR property Size, even though the field
		/// is called DockIconProperty.
		/// </summary>
		public static readonly DependencyProperty DockIconProperty = DependencyProperty.Register("Size", typeof(EDockIconPresenterSize), typeof(SiCDockIconPresenterControl), new FrameworkPropertyMetadata(EDockIconPresenterSize.Size45, DockIconPropertyChanged));

		private Brush _iconBrush;
		/// <summary>
		/// Becomes "IDI_DummyIcon"; with _sSize appended it forms the fallback brush resource key
		/// "IDI_DummyIcon45".
		/// </summary>
		private readonly string _defaultBrush = EDefaulIcon.IDI_DummyIcon.ToString();
		/// <summary>
		/// Fixed at "45" when the field is initialised, so later Size changes do not alter which
		/// template part names are looked up.
		/// </summary>
		private readonly string _sSize = ((int)EDockIconPresenterSize.Size45).ToString();

		public SiCDockIconPresenterControl()
		{
			InitializeComponent();

			Loaded += (sender, e) =>
			{
				OnLoaded(e);
			};

			Unloaded += (sender, e) =>
			{
				OnUnloaded(e);
			};
		}

		protected virtual void OnLoaded(RoutedEventArgs e)
		{
			// Paired with RemoveHandler on Unload; a fresh delegate to the same method on the same
			// instance compares equal, so the removal matches.
			AddHandler(ClickEvent, new RoutedEventHandler(OnIconClicked));
            // Forces the template to be built so the FindName lookups below succeed before the
            // first layout pass.
            DockIcon.ApplyTemplate();
			UpdateVisualStates(false);
			ApplyIconBrush("IconFront" + _sSize);
		}

		protected virtual void OnUnloaded(RoutedEventArgs e)
		{
			RemoveHandler(ClickEvent, new RoutedEventHandler(OnIconClicked));
		}

		private void UpdateVisualStates(bool useTransitions)
		{
			// GroupLocked forces the Selected look even when Selected is false.
			VisualStateManager.GoToState(DockIcon, Selected || GroupMode == SiEGroupMode.GroupLocked ? "Selected" : "Unselected", useTransitions);
			VisualStateManager.GoToState(DockIcon, IsEnabled ? "Normal" : "Disabled", useTransitions);
		}

		public void SetSelected(bool isSelected)
		{
			Selected = isSelected;
		}

		public void SetDockItem(Brush newIconBrush, string newIconLabel)
		{
			Brush oldBrush = _iconBrush;

			// The front label and brush are replaced when no label exists yet, or when a different
			// non-empty label arrives; _iconBrush may become null here, which makes ApplyIconBrush
			// use the default resource.
			if (DockIcon.IconLabelFrontText == null || (!DockIcon.IconLabelFrontText.Equals(newIconLabel) && newIconLabel != string.Empty))
			{
				DockIcon.IconLabelFrontText = newIconLabel;
				_iconBrush = newIconBrush;
				ApplyIconBrush("IconFront" + _sSize);
			}

			// Compared with the brush captured before the first block, so a brush stored there
			// still counts as a change. For example, a first call with brush B and label "A"
			// paints B on the front and, because the old brush was null, also morphs to B.
			if (newIconBrush != null && newIconBrush != oldBrush)
			{
				_iconBrush = newIconBrush;
				ApplyIconBrush("IconBack" + _sSize);

				// set text label
				DockIcon.IconLabelBackText = newIconLabel;

				// morph!
				VisualStateManager.GoToState(DockIcon, "MorphStateBack", true);
				// Runs synchronously right after the state change, without waiting for any
				// transition to finish.
				MorphCompleted();

				// update icon color
				UpdateVisualStates(true);
			}
		}

		public void BindIconLabelFrontTextProperty(string key)
		{
			// Each label is bound separately; if binding fails, the text "Key:" followed by the
			// key is shown instead.
			if (!SiCLanguageManager.BindDependencyProperty(key, DockIcon, SiCDockIconImageButton.IconLabelFrontTextProperty))
			{
				DockIcon.IconLabelFrontText = string.Format("Key:{0}", key);
			}
			
			if (!SiCLanguageManager.BindDependencyProperty(key, DockIcon, SiCDockIconImageButton.IconLabelBackTextProperty))
			{
				DockIcon.IconLabelBackText = string.Format("Key:{0}", key);
			}
		}

		public void SetDockItemBrush(Brush newIconBrush)
		{
			Brush oldBrush = _iconBrush;

			// A null brush is ignored, and the same brush instance causes no repaint or morph.
			if (newIconBrush == null || Equals(newIconBrush, oldBrush))
			{
				return;
			}

			_iconBrush = newIconBrush;
			// Both rectangles receive the new brush before the morph, so the copy in
			// MorphCompleted leaves the front unchanged.
			ApplyIconBrush("IconBack" + _sSize);
			ApplyIconBrush("IconFront" + _sSize);

			// morph!
			VisualStateManager.GoToState(DockIcon, "MorphStateBack", true);
			MorphCompleted();

			// update icon color
			UpdateVisualStates(true);
		}

		public void SetDockItemGeometry(string resourceId)
		{
			DockIcon.ApplyTemplate();

			// The method returns silently if the template has no IconGeometryButton part.
			var geometryButton = DockIcon.Template.FindName("IconGeometryButton", DockIcon) as SiCImageToggleButton;
			if (geometryButton == null)
			{
				return;
			}

			var geometryResource = System.Windows.Application.Current.TryFindResource(resourceId) as Geometry;

			if (geometryResource != null)
			{
				geometryButton.ContentGeometry = geometryResource;
			}
			else
			{
				// Falls back to the FLAT_DummyPath geometry when resourceId is not found in the
				// application resources.
				geometryButton.ContentGeometry = System.Windows.Application.Current.TryFindResource("FLAT_DummyPath") as Geometry;
			}
		}

		private void MorphCompleted()
		{
			// swap brushes
			swapRects("IconFront", "IconBack");

			// move text label
			DockIcon.IconLabelFrontText = DockIcon.IconLabelBackText;

			VisualStateManager.GoToState(DockIcon, "MorphStateFront", true);
		}

		private void swapRects(string rectFront, string rectBack)
		{
			ImageBrush imageBrushBack;
			Rectangle rectangleFront;

			// Only an ImageBrush fill is copied; any other fill type gives null here and leaves
			// the front rectangle untouched.
			imageBrushBack = (DockIcon.Template.FindName(rectBack + _sSize, DockIcon)
				as Rectangle)?.Fill as ImageBrush;

			rectangleFront = DockIcon.Template.FindName(rectFront + _sSize, DockIcon)
				as Rectangle;

			if (rectangleFront != null && imageBrushBack != null)
			{
				rectangleFront.Fill = imageBrushBack;
			}
		}

		private void ApplyIconBrush(string controlName)
		{
			DockIcon.ApplyTemplate();
			Rectangle rectangle = DockIcon.Template.FindName(controlName, DockIcon) as Rectangle;
			if (rectangle == null)
			{
				return;
			}

			if (_iconBrush != null)
			{
				rectangle.Fill = _iconBrush;
			}
			else
			{
				// Used only when no icon brush has been set; if this resource is missing, the
				// rectangle's fill becomes null.
				var brush = System.Windows.Application.Current.TryFindResource(_defaultBrush + _sSize)
					as Brush;
				rectangle.Fill = brush;
			}
		}

		/// <summary>
		/// Empty hook reached on every Click while the control is loaded; subclasses override it to
		/// react.
		/// </summary>
		protected virtual void OnIconClicked(object sender, RoutedEventArgs e)
		{
		}

		public void SetNotificationState(EUserNotificationType eNotification)
		{
			// Enum values are matched in pairs to four states; any other value turns both the
			// notification and the flashing off.
			if (eNotification == EUserNotificationType.Error || eNotification == EUserNotificationType.Stop)
			{
				VisualStateManager.GoToState(DockIcon, "Error", true);
			}
			else if (eNotification == EUserNotificationType.Warning || eNotification == EUserNotificationType.Exclamation)
			{
				VisualStateManager.GoToState(DockIcon, "Exclamation", true);
			}
			else if (eNotification == EUserNotificationType.Information || eNotification == EUserNotificationType.Asterisk)
			{
				VisualStateManager.GoToState(DockIcon, "Asterisk", true);
			}
			else if (eNotification == EUserNotificationType.Question)
			{
				VisualStateManager.GoToState(DockIcon, "Question", true);
			}
			else
			{
				VisualStateManager.GoToState(DockIcon, "NotificationOff", true);
				VisualStateManager.GoToState(DockIcon, "FlashOff", true);
			}
		}

		protected SiEGroupMode GroupMode
		{
			get { return (SiEGroupMode)GetValue(GroupModeProperty); }
			set { SetValue(GroupModeProperty, value); }
		}

		private static void GroupModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var iconControl = d as SiCDockIconPresenterControl;
			if (iconControl != null)
			{
				// Passes IsVisible as the transition flag, so a hidden control jumps to its new
				// state without animating.
				iconControl.UpdateVisualStates(iconControl.IsVisible);
			}
		}

		public override void OnApplyTemplate()
		{
			
			base.OnApplyTemplate();
			// Re-applies the states whenever the template is rebuilt, since a new template starts
			// in its default states.
			UpdateVisualStates(false);
		}

		public void SetFlashingState(EUserNotificationFlags eFlash)
		{
			// Only Flash starts flashing; every other flag value stops it.
			if (eFlash == EUserNotificationFlags.Flash)
			{
				VisualStateManager.GoToState(DockIcon, "FlashOn", true);
			}
			else
			{
				VisualStateManager.GoToState(DockIcon, "FlashOff", true);
			}
		}

		public bool Selected 
		{
			get { return (bool)GetValue(SelectedProperty); }
			set { SetValue(SelectedProperty, value); }
		}

		private static void SelectedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var iconControl = sender as SiCDockIconPresenterControl;
			if (iconControl != null)
			{
				iconControl.UpdateVisualStates(iconControl.IsVisible);
			}
		}

		public bool Highlight
		{
			get { return (bool)GetValue(HighlightProperty); }
			set { SetValue(HighlightProperty, value); }
		}

		private static void HighlightPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var iconControl = sender as SiCDockIconPresenterControl;
			if (iconControl != null)
			{
				iconControl.UpdateVisualStates(iconControl.IsVisible);
			}
		}

		public EDockIconPresenterSize Size
		{
			get
			{
				return (EDockIconPresenterSize)GetValue(DockIconProperty);
			}

			set
			{
				SetValue(DockIconProperty, value);
			}
		}

		static private void DockIconPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var iconControl = sender as SiCDockIconPresenterControl;
			if (iconControl != null)
			{
				// Always animates, unlike the other callbacks, and does not change the part names,
				// which stay tied to _sSize.
				iconControl.UpdateVisualStates(true);
			}
		}
	}
}
