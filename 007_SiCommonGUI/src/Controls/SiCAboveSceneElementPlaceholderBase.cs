/*
 * Reports this control's rectangle, measured relative to the application's main window, as a
 * render-area message. Loading hooks layout, visibility and window-move events, and each of them
 * leads into CalculateCurrentPositionAndSendIfRequired. That method filters through
 * PrepareUpdateMessage and sends through SendUpdateMessage. _lastPosition and _lastSize hold the
 * last rectangle sent so that an unchanged rectangle is not sent again. _isActive blocks every
 * send except forced ones.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VelleVan;
using VelleVan.Consts;

namespace SiCommonGUI.Controls;

public abstract class SiCAboveSceneElementPlaceholderBase : Control
{
	/// <summary>
	/// Last position and size passed on by PrepareUpdateMessage, compared against new values to
	/// skip repeats.
	/// </summary>
	private Point _lastPosition;

	private Size _lastSize;

	private Window _containingWindow;

	/// <summary>
	/// Null counts as inactive, and only true lets unforced updates through.
	/// </summary>
	protected bool? _isActive;

	/// <summary>
	/// Starts at the enum value -1 until a derived class assigns its own element type.
	/// </summary>
	protected EGUIElementType _elementType = (EGUIElementType)(-1);

	public SiCAboveSceneElementPlaceholderBase()
	{
		Loaded += HandleLoaded;
	}

	private void HandleLoaded(object sender, RoutedEventArgs e)
	{
		LayoutUpdated += HandleLayoutUpdated;
		IsVisibleChanged += HandleIsVisibleChanged;
		Unloaded += HandleUnloaded;
		Window window = Window.GetWindow(this);
		// Only a control hosted in a secondary window listens for window moves, because moving
		// either that window or the main window changes its offset from the main window.
		if (window != null && window != Application.Current?.MainWindow)
		{
			window.LocationChanged += HandleContainingWindowLocationChanged;
			_containingWindow = window;
			Application.Current.MainWindow.LocationChanged += HandleMainWindowLocationChanged;
		}
		CalculateCurrentPositionAndSendIfRequired();
	}

	private void HandleUnloaded(object sender, RoutedEventArgs e)
	{
		LayoutUpdated -= HandleLayoutUpdated;
		IsVisibleChanged -= HandleIsVisibleChanged;
		Unloaded -= HandleUnloaded;
		Window window = _containingWindow;
		if (window != null)
		{
			window.LocationChanged -= HandleContainingWindowLocationChanged;
			_containingWindow = null;
		}
		// Removing a handler that was never added has no effect, so this also runs for controls
		// placed in the main window.
		if (Application.Current?.MainWindow != null)
		{
			Application.Current.MainWindow.LocationChanged -= HandleMainWindowLocationChanged;
		}
	}

	private void HandleLayoutUpdated(object sender, EventArgs e)
	{
		CalculateCurrentPositionAndSendIfRequired();
	}

	private void HandleIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		if ((bool)e.NewValue)
		{
			CalculateCurrentPositionAndSendIfRequired((bool)e.NewValue);
		}
		else
		{
			// Hiding sends a zero rectangle with force set, so it goes out even when the control
			// is inactive or the rectangle is unchanged.
			PrepareUpdateMessage(new Point(0.0, 0.0), new Size(0.0, 0.0), force: true);
		}
	}

	private void HandleContainingWindowLocationChanged(object sender, EventArgs e)
	{
		CalculateCurrentPositionAndSendIfRequired();
	}

	private void HandleMainWindowLocationChanged(object sender, EventArgs e)
	{
		CalculateCurrentPositionAndSendIfRequired();
	}

	protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
	{
		base.OnRenderSizeChanged(sizeInfo);
		if (!base.IsVisible || !_isActive.GetValueOrDefault() || !_isActive.HasValue)
		{
			return;
		}
		if (Application.Current?.MainWindow != null)
		{
			// Unlike the other paths, this sends directly and leaves _lastPosition and _lastSize
			// as they were.
			Point position = TranslatePoint(new Point(0.0, 0.0), Application.Current.MainWindow);
			SendUpdateMessage(position, sizeInfo.NewSize);
		}
	}

	public void CalculateCurrentPositionAndSendIfRequired(bool force = false)
	{
		if (Application.Current?.MainWindow != null)
		{
			Point newPosition = TranslatePoint(new Point(0.0, 0.0), Application.Current.MainWindow);
			// Reads as (active and visible and moved) or force, so a change of size alone does not
			// pass here.
			if (_isActive.GetValueOrDefault() == true && _isActive.HasValue && IsVisible && !newPosition.Equals(_lastPosition) || force)
			{
				PrepareUpdateMessage(newPosition, base.RenderSize, force);
			}
		}
	}

	protected virtual void PrepareUpdateMessage(Point newPosition, Size newSize, bool force = false)
	{
		// An unforced update needs an active control, a width or height above zero, and a change
		// in position or size. Force skips every check, as with the 0x0 rectangle sent on hide.
		if (_isActive.GetValueOrDefault() == true && _isActive.HasValue && (newSize.Width > 0.0 || newSize.Height > 0.0) && (!newPosition.Equals(_lastPosition) || !newSize.Equals(_lastSize)) || force)
		{
			_lastPosition = newPosition;
			_lastSize = newSize;
			SendUpdateMessage(newPosition, newSize);
		}
	}

	protected virtual void SendUpdateMessage(Point newPosition, Size newSize)
	{
		// Coordinates are cut to whole numbers, so an X of 10.7 is sent as 10.
		SiSGUIElementRenderAreaData data = new SiSGUIElementRenderAreaData(_elementType, (int)newPosition.X, (int)newPosition.Y, (int)newSize.Width, (int)newSize.Height);
		SiCAPIMessageManager.Instance.Send(new SiCAPIMessageCADSetRenderAreaLevel3(data));
	}
}
