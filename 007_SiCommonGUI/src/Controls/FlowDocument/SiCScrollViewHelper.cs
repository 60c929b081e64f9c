using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SiCommonGUI.Controls.FlowDocument
{
	/// <summary>
	/// Adds drag-to-pan and wheel zoom to a ScrollViewer, keeping the point under the mouse, or the
	/// viewport centre, fixed on the target element while the extent changes.
	/// </summary>
	class SiCScrollViewHelper
	{
		private const double zoomingFactor = 1.5;
		private Point? _lastCenterPositionOnTarget;
		private Point? _lastMousePositionOnTarget;
		private Point? _lastDragPoint;
		private ScrollViewer _scrollViewer;
		private SiCFlowDocumentViewer _docViewer;
		FrameworkElement _frameworkElement;
		Cursor _documentDefaultCursor;

		/// <summary>
		/// Attaches the specified ScrollViewer to the Helper
		/// </summary>
		/// <param name="pViewer"></param>
		/// <param name="pControl"></param>
		/// <param name="pGrid"></param>
		public void Attach(SiCFlowDocumentViewer pViewer , ScrollViewer pControl , FrameworkElement pGrid)
		{
			this._scrollViewer = pControl;
			this._docViewer = pViewer;
			this._frameworkElement = pGrid;
			_documentDefaultCursor = _frameworkElement.Cursor;
			_frameworkElement.Cursor = Cursors.Hand;
			this._scrollViewer.ScrollChanged += this.OnScrollViewerScrollChanged;
			this._scrollViewer.MouseLeftButtonUp += this.OnMouseLeftButtonUp;
			// Handled in both the preview and bubbling phases, so the drag ends even when a child
			// marks the bubbling event handled.
			this._scrollViewer.PreviewMouseLeftButtonUp += this.OnMouseLeftButtonUp;
			this._scrollViewer.PreviewMouseWheel += this.OnPreviewMouseWheel;
			this._scrollViewer.PreviewMouseLeftButtonDown += this.OnMouseLeftButtonDown;
			this._scrollViewer.MouseMove += this.OnMouseMove;
		}

		/// <summary>
		/// Detaches the Events from the ScrollViewer
		/// </summary>
		public void Detach()
		{
			this._scrollViewer.ScrollChanged -= this.OnScrollViewerScrollChanged;
			this._scrollViewer.MouseLeftButtonUp -= this.OnMouseLeftButtonUp;
			this._scrollViewer.PreviewMouseLeftButtonUp -= this.OnMouseLeftButtonUp;
			this._scrollViewer.PreviewMouseWheel -= this.OnPreviewMouseWheel;
			this._scrollViewer.PreviewMouseLeftButtonDown -= this.OnMouseLeftButtonDown;
			this._scrollViewer.MouseMove -= this.OnMouseMove;
			this._lastCenterPositionOnTarget = null;
			this._lastMousePositionOnTarget = null;
			this._lastDragPoint = null;
			this._scrollViewer = null;
			this._docViewer = null;
			// Restores the cursor saved in Attach.
			if(_frameworkElement != null)
			{
				_frameworkElement.Cursor = _documentDefaultCursor;
			}
			_frameworkElement = null;
			_documentDefaultCursor = null;
		}

		/// <summary>
		/// updates the relative Coordinates of the mouse
		/// </summary>
		public void UpdateMouseCoords()
		{
			var centerOfViewport = new Point(this._scrollViewer.ViewportWidth / 2, this._scrollViewer.ViewportHeight / 2);
			this._lastCenterPositionOnTarget = this._scrollViewer.TranslatePoint(centerOfViewport, this._frameworkElement);
		}
		/// <summary>
		/// Called when [mouse move].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
		void OnMouseMove(object sender, MouseEventArgs e)
		{
			// Only panning while a drag is active; offsets move opposite to the mouse so the
			// content follows the pointer.
			if(_lastDragPoint != null)
			{
				var posNow = e.GetPosition(_scrollViewer);

				var dX = posNow.X - _lastDragPoint.Value.X;
				var dY = posNow.Y - _lastDragPoint.Value.Y;

				// Storing the new point makes each move apply only its own delta.
				_lastDragPoint = posNow;

				_scrollViewer.ScrollToHorizontalOffset(_scrollViewer.HorizontalOffset - dX);
				_scrollViewer.ScrollToVerticalOffset(_scrollViewer.VerticalOffset - dY);
			}
		}
		
		/// <summary>
		/// Called when [mouse left button down].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
		void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			var pp = e.GetPosition(this._scrollViewer);

			// Presses beyond the viewport, over the scrollbars, start no drag so the scrollbars
			// stay usable.
			if(pp.X <= _scrollViewer.ViewportWidth && pp.Y < _scrollViewer.ViewportHeight) //make sure we still can use the scrollbars
			{
				_scrollViewer.Cursor = Cursors.SizeAll;
				_lastDragPoint = pp;
				Mouse.Capture(_scrollViewer);
			}
		}

		/// <summary>
		/// Called when [preview mouse wheel].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="MouseWheelEventArgs"/> instance containing the event data.</param>
		void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			// Recorded before the zoom change so the later ScrollChanged can keep this point under
			// the mouse.
			this._lastMousePositionOnTarget = Mouse.GetPosition(_frameworkElement);
			double newZoom = _docViewer.Zoomfactor;
			bool changeZoom = false;
			var zoomingIn = e.Delta > 0;
			if(zoomingIn && this._docViewer.Zoomfactor < this._docViewer.MaxZoomfactor)
			{
				newZoom = this._docViewer.Zoomfactor * zoomingFactor;
				changeZoom = true;
				if(newZoom > this._docViewer.MaxZoomfactor)
				{
					newZoom = this._docViewer.MaxZoomfactor;
					if(this._docViewer.Zoomfactor == newZoom) //For a case when current zoom equals to the <= MaxZoom
					{
						changeZoom = false;
					}
				}
			}
			if(!zoomingIn && this._docViewer.Zoomfactor > this._docViewer.MinZoomfactor)
			{
				newZoom = this._docViewer.Zoomfactor / zoomingFactor;
				changeZoom = true;
				if(newZoom < this._docViewer.MinZoomfactor)
				{
					newZoom = this._docViewer.MinZoomfactor;
					if(this._docViewer.Zoomfactor == newZoom) //For a case when current zoom equals to the >= MinZoom
					{
						changeZoom = false;
					}
				}
			}
			if(changeZoom)
			{
				this._docViewer.Zoomfactor = newZoom;
				// Zoom limits change, so commands bound to zooming re-query whether they can
				// execute.
				CommandManager.InvalidateRequerySuggested();
				this.UpdateMouseCoords();
			}
			// Always handled, so the wheel never scrolls the ScrollViewer, even at a zoom limit.
			e.Handled = true;
		}

		/// <summary>
		/// Called when [mouse left button up].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
		void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			this._scrollViewer.Cursor = Cursors.Arrow;
			this._scrollViewer.ReleaseMouseCapture();
			this._lastDragPoint = null;
		}

		/// <summary>
		/// Called when [scroll view scroll changed].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ScrollChangedEventArgs"/> instance containing the event data.</param>
		void OnScrollViewerScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			if(!e.ExtentHeightChange.Equals(0) || !e.ExtentWidthChange.Equals(0))
			{
				Point? targetBefore = null;
				Point? targetNow = null;

				// A pending wheel position takes priority; otherwise the saved viewport centre is
				// used.
				if(!this._lastMousePositionOnTarget.HasValue)
				{
					if(this._lastCenterPositionOnTarget.HasValue)
					{
						var centerOfViewport = new Point(this._scrollViewer.ViewportWidth / 2, this._scrollViewer.ViewportHeight / 2);
						Point centerOfTargetNow = this._scrollViewer.TranslatePoint(centerOfViewport, this._frameworkElement);

						targetBefore = this._lastCenterPositionOnTarget;
						targetNow = centerOfTargetNow;
					}
				}
				else
				{
					targetBefore = this._lastMousePositionOnTarget;
					targetNow = Mouse.GetPosition(this._frameworkElement);
					// Cleared so the mouse anchor is used for one extent change only.
					this._lastMousePositionOnTarget = null;
				}
				if(targetBefore.HasValue)
				{
					double dXInTargetPixels = targetNow.Value.X - targetBefore.Value.X;
					double dYInTargetPixels = targetNow.Value.Y - targetBefore.Value.Y;

					// Converts the anchor's drift from target pixels to extent units: an extent of
					// 2000 over a width of 1000 makes a 10 pixel drift shift the offset by 20.
					double multiplicatorX = e.ExtentWidth / this._frameworkElement.ActualWidth;
					double multiplicatorY = e.ExtentHeight / this._frameworkElement.ActualHeight;

					double newOffsetX = this._scrollViewer.HorizontalOffset - dXInTargetPixels * multiplicatorX;
					double newOffsetY = this._scrollViewer.VerticalOffset - dYInTargetPixels * multiplicatorY;

					// A target with zero size gives NaN or infinite factors; NaN is skipped so the
					// offset is not corrupted.
					if(double.IsNaN(newOffsetX) || double.IsNaN(newOffsetY))
					{
						return;
					}

					this._scrollViewer.ScrollToHorizontalOffset(newOffsetX);
					this._scrollViewer.ScrollToVerticalOffset(newOffsetY);
				}
			}
		}
	}
}
