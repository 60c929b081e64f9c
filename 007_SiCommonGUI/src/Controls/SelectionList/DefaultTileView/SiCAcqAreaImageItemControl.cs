/*
 * Shows one acquisition-area tile in a WPF selection list: it keeps a sorted list of thumbnails
 * fed one message at a time through the ThumbnailList property, shows the last one as
 * GUIDImageSource, and moves the template between visual states for pennants, selection,
 * mouse-over, drag-over, disabled and cluster notification. On Loaded it hooks the static
 * drag-drop helper events, mouse events and a shared 3-second timer that flags obligatory tiles
 * with no thumbnails; Unloaded undoes these, and the last unloading tile stops and disposes that
 * timer. A click posts a selection response through SiCSelectionListManager. Dropping one tile on
 * another posts a Copy with ClickOutsideSelectionArea, which opens a copy/move menu or, in tablet
 * style, registers copy/move context-bar options that a later window mouse-up clears. Static
 * fields hold state shared by all tiles: the drop target and its previous image, the last selected
 * tile, the registered delete keys and the one open menu adapter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using VelleVan;
using VelleVan.Consts;
using VelleVan.Utils.VC_Command;
using SiCommonGUI.Controls.Acquire;
using SiCommonGUI.Controls.BackgroundExtensions;
using SiCommonGUI.Controls.Enums;
using SiCommonGUI.Controls.StepMenu;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;
using SiConfigFacade;
using FenraNo;
using FenraNo.Base;
using FenraNo.Commands;
using FenraNo.DragDrop;
using FenraNo.Manager;
using FenraNo.Position;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList.DefaultTileView
{
	/// <summary>
	/// Acts as a drop target through CanDrop, OnDragEnter and OnDragLeave, and as a drag source
	/// once SiCDragDropHelper is configured in OnLoaded.
	/// </summary>
	public class SiCAcqAreaImageItemControl : Control, SiIDragDropTarget
	{
		/// <summary>
		/// Thumbnail now shown by this tile, set only through SetThumbImage; after
		/// RefreshThumbnailStack it is the last list entry or null, and a drop copies its image
		/// onto the target tile as a preview.
		/// </summary>
		private SiCDockBarThumbnailInformation _imageInformation;
		/// <summary>
		/// Thumbnails of this area, re-sorted with SiCDockBarThumbnailInformationSortComparer after
		/// every ThumbnailList message; an empty list drives the mandatory marker and the
		/// PennantsOff state for obligatory tiles.
		/// </summary>
		private List<SiCDockBarThumbnailInformation> _thumbnailList = new List<SiCDockBarThumbnailInformation>();
		/// <summary>
		/// Shared across all tiles so that at most one copy/move menu is open; PostResponseMessage
		/// deletes the old one before showing a new one, and the confirm handler clears it.
		/// </summary>
		private static SiCUserRequestStepMenuAdapter _currentUserRequestStepMenuAdapter;

		/// <summary>
		/// Filled lazily by ValidateCommonMainWindow; code that reads it directly must call that
		/// method first.
		/// </summary>
		private SiCCommonMainWindow _commonMainWindow;

		private bool _mouseOver;
		/// <summary>
		/// Remembers whether the tile was last shown as selected, so UpdateActivationState calls
		/// BringIntoView only on the change from inactive to active, not on every state refresh.
		/// </summary>
		private SiEToggleActivationStates _activeState;

		/// <summary>
		/// Snapshot of the list count taken in RefreshThumbnailStack; DataIsSelectedPropertyChanged
		/// reads this value, so it reflects the list as of the last refresh.
		/// </summary>
		private int _thumbCount;
		/// <summary>
		/// True from a main-window width change until the one-shot timer fires; while true, scroll
		/// changes may bring this tile back into view.
		/// </summary>
		private bool _mainWindowWidthChanged;
		/// <summary>
		/// One-shot 200 ms timer, created on the first width change and reused afterwards; it runs
		/// on a thread-pool thread.
		/// </summary>
		private Timer _timerMainWindowWidthChangeTimeout;
		/// <summary>
		/// One auto-reset 3000 ms timer shared by all tiles; each loaded tile adds its own Elapsed
		/// handler, and the timer is recreated after the last tile unloads.
		/// </summary>
		private static Timer _synchronizedMandatoryTimer;
		/// <summary>
		/// Nearest ScrollViewer ancestor found on Loaded; null when the tile is not inside one, in
		/// which case scroll handling is skipped.
		/// </summary>
		private ScrollViewer parentScroller;

		/// <summary>
		/// Loaded tiles; when the last one is removed in OnUnloaded the shared timer is stopped and
		/// disposed.
		/// </summary>
		private static List<SiCAcqAreaImageItemControl> _acqAreaList = new List<SiCAcqAreaImageItemControl>();

		/// <summary>
		/// Area types for which a delete option was registered in the context bar; unloading any
		/// tile unregisters every key in this static set and empties it.
		/// </summary>
		private static HashSet<ECAIAreaType> _registeredContextBarKeys = new HashSet<ECAIAreaType>();
		/// <summary>
		/// Tile that last received a drop from another tile; the copy and move commands read its
		/// DataAreaType, and Window_PreviewMouseUp sets it back to null.
		/// </summary>
		private static SiCAcqAreaImageItemControl _dropTargetControl;
		/// <summary>
		/// Image the drop target showed before the tablet-style preview replaced it;
		/// ResetDropTargetProperties puts it back.
		/// </summary>
		private static ImageSource _dropTargetPreviousImage;
		/// <summary>
		/// Last tile that registered its delete option; a drop removes that option and the deferred
		/// mouse-up handler registers it again if the tile is still selected and deletable.
		/// </summary>
		private static SiCAcqAreaImageItemControl _lastSelectedElement;

		/// <summary>
		/// Maps area types to step-menu group targets for position anchors; types missing here,
		/// such as Invalid, map to SiEMenuTarget.Invalid through TranslateAreaTypeToMenuTarget.
		/// </summary>
		private Dictionary<ECAIAreaType, SiEMenuTarget> dictTypeToMenuTarget = new Dictionary<ECAIAreaType, SiEMenuTarget>()
		{
			{ECAIAreaType.Pano, SiEMenuTarget.AreaTypePano},
			{ECAIAreaType.Ortho, SiEMenuTarget.AreaTypeOrtho},
			{ECAIAreaType.Occ_Lat, SiEMenuTarget.AreaTypeOccLat},
			{ECAIAreaType.Ant45, SiEMenuTarget.AreaTypeAnt45},
			{ECAIAreaType.Tra45, SiEMenuTarget.AreaTypeTra45},
			{ECAIAreaType.Fix, SiEMenuTarget.AreaTypeFix},
			{ECAIAreaType.Palate, SiEMenuTarget.AreaTypePalate},
			{ECAIAreaType.ChinUp, SiEMenuTarget.AreaTypeChinUp},
			{ECAIAreaType.ChinLeft, SiEMenuTarget.AreaTypeChinLeft},
			{ECAIAreaType.ChinRight, SiEMenuTarget.AreaTypeChinRight},
			{ECAIAreaType.Lpos, SiEMenuTarget.AreaTypeLpos},
			{ECAIAreaType.Rpos, SiEMenuTarget.AreaTypeRpos},
			{ECAIAreaType.Pe, SiEMenuTarget.AreaTypePe},
			{ECAIAreaType.Fix1, SiEMenuTarget.AreaTypeFix1}
		};

		/// <summary>
		/// Binding IsDragAndDropEnabledGlobally to the manager's DragAndDrop flag makes its change
		/// callback recompute the drag-source state whenever that flag changes.
		/// </summary>
		public SiCAcqAreaImageItemControl() : base()
		{
			// The binding replaces the default of true once the manager's value is read.
			BindingOperations.SetBinding(this, IsDragAndDropEnabledGloballyProperty, new Binding("DragAndDrop") {Source = SiCThumbnailDragDropManager.Instance});

			// Lambdas forward to virtual methods so subclasses can extend load and unload
			// handling.
			Loaded += (sender, e) => OnLoaded(e);
			Unloaded += (sender, e) => OnUnloaded(e);
		}

		/// <summary>
		/// Runs once per type before the first instance; it registers all dependency properties and
		/// starts the shared timer, which OnLoaded recreates if an earlier unload disposed it.
		/// </summary>
		static SiCAcqAreaImageItemControl()
		{
			IsDragOverImageItemProperty = DependencyProperty.Register("IsDragOverImageItem", typeof(bool), typeof(SiCAcqAreaImageItemControl),
				new FrameworkPropertyMetadata(false));

			CanDropOnImageItemProperty = DependencyProperty.Register("CanDropOnImageItem", typeof(bool), typeof(SiCAcqAreaImageItemControl),
				new FrameworkPropertyMetadata(false));

			IsContextBarConfirmDropStateProperty = DependencyProperty.Register("IsContextBarConfirmDropState", typeof(bool), typeof(SiCAcqAreaImageItemControl),
				new FrameworkPropertyMetadata(false));

			// Both drag permissions default to true, so a tile is a drag source unless one is
			// turned off and the other is already off, or drag and drop is off globally.
			IsDragableDeleteProperty = DependencyProperty.Register("IsDragableDelete", typeof(bool), typeof(SiCAcqAreaImageItemControl),
				new FrameworkPropertyMetadata(true, IsDragableDeletePropertyChanged));

			IsDragableCopyMoveProperty = DependencyProperty.Register("IsDragableCopyMove", typeof(bool), typeof(SiCAcqAreaImageItemControl),
				new FrameworkPropertyMetadata(true, IsDragableCopyMovePropertyChanged));

			// Nullable flags default to null so that "not bound yet" differs from false; several
			// readers check HasValue before using them.
			DataThumbnailBarActiveProperty = DependencyProperty.Register("DataThumbnailBarActive", typeof(bool?), typeof(SiCAcqAreaImageItemControl),
				new FrameworkPropertyMetadata(null, DataThumbnailBarActivePropertyChanged));

			// Unlike the other nullable flags this one defaults to false, not null.
			UnmergedClustersProperty = DependencyProperty.Register("UnmergedClusters", typeof(bool?), typeof(SiCAcqAreaImageItemControl),
				new FrameworkPropertyMetadata(false, UnmergedClustersPropertyChanged));

			DataIsLockedProperty = DependencyProperty.Register("DataIsLocked", typeof(bool?), typeof(SiCAcqAreaImageItemControl),
				new FrameworkPropertyMetadata(null));

			DataIsImmutableProperty = DependencyProperty.Register("DataIsImmutable", typeof(bool?), typeof(SiCAcqAreaImageItemControl),
				new FrameworkPropertyMetadata(null, DataIsImmutablePropertyChanged));

			DataIsSelectedProperty = DependencyProperty.Register("DataIsSelected", typeof(bool?), typeof(SiCAcqAreaImageItemControl),
				new FrameworkPropertyMetadata(null, DataIsSelectedPropertyChanged));

			// Invalid is the default until a binding supplies the real area; the change callback
			// then adds position anchors and the automation id.
			DataAreaTypeProperty = DependencyProperty.Register("DataAreaType", typeof(ECAIAreaType), typeof(SiCAcqAreaImageItemControl),
				new FrameworkPropertyMetadata(ECAIAreaType.Invalid, DataAreaTypePropertyChanged));

			DataIsObligatoryProperty = DependencyProperty.Register("DataIsObligatory", typeof(bool?), typeof(SiCAcqAreaImageItemControl),
				new FrameworkPropertyMetadata(null));

			ThumbnailListProperty = DependencyProperty.Register("ThumbnailList", typeof(SiSThumbnailInfo), typeof(SiCAcqAreaImageItemControl),
				new FrameworkPropertyMetadata(null, ThumbnailListPropertyChanged));

			ImmutableVisibilityProperty = DependencyProperty.Register("ImmutableVisibility", typeof(Visibility), typeof(SiCAcqAreaImageItemControl),
				new FrameworkPropertyMetadata(Visibility.Collapsed));

			GUIDImageSourceProperty = DependencyProperty.Register("GUIDImageSource", typeof(ImageSource), typeof(SiCAcqAreaImageItemControl),
				new FrameworkPropertyMetadata(null));

			IsMandatoryVisibleProperty = DependencyProperty.Register("IsMandatoryVisible", typeof(bool), typeof(SiCAcqAreaImageItemControl),
				new FrameworkPropertyMetadata(false));

			MousePressedProperty = DependencyProperty.Register("MousePressed", typeof(bool), typeof(SiCAcqAreaImageItemControl),
				new FrameworkPropertyMetadata(false));

			// The metadata gives only a callback, so the default value is null.
			WorkindicatorDataProperty = DependencyProperty.Register("WorkindicatorData", typeof(SWorkIndicatorMsgData),
				typeof(SiCAcqAreaImageItemControl), new FrameworkPropertyMetadata(ActualMsgDataPropertyChanged));

			WorkIndicatorActivatedProperty = DependencyProperty.Register("WorkIndicatorActivated",
				typeof(bool), typeof(SiCAcqAreaImageItemControl), new PropertyMetadata(OnWorkIndicatorActivatedChanged));

			IsDragAndDropEnabledGloballyProperty = DependencyProperty.Register("IsDragAndDropEnabledGlobally",
				typeof(bool), typeof(SiCAcqAreaImageItemControl), new FrameworkPropertyMetadata(true, IsDragAndDropEnabledGloballyPropertyChanged));

			// Makes the control pick up its default style keyed by its own type.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCAcqAreaImageItemControl),
				new FrameworkPropertyMetadata(typeof(SiCAcqAreaImageItemControl)));
			// Adds a change callback to the inherited DataContext property so the
			// SelectionRequested subscription follows whichever model is bound.
			DataContextProperty.AddOwner(typeof(SiCAcqAreaImageItemControl), new FrameworkPropertyMetadata(DataContextPropertyChanged));

			// The shared timer starts here even before any tile is loaded; its Elapsed handlers
			// are attached per tile in OnLoaded.
			if (_synchronizedMandatoryTimer == null)
			{
				_synchronizedMandatoryTimer = new Timer(3000);
				_synchronizedMandatoryTimer.AutoReset = true;
				_synchronizedMandatoryTimer.Start();
			}
		}

		protected virtual void OnLoaded(RoutedEventArgs e)
		{
			// Found once per load; RegisterScrollViewerChanged subscribes to it only while the
			// tile is selected.
			parentScroller = GetParentScrollViewer();

			// These helper events are static, so every loaded tile receives every drag and drop;
			// the handlers check whether this tile is the source.
			SiCDragDropHelper.ItemDropped += DragDropHelper_ItemDropped;
			SiCDragDropHelper.ItemDragStart += DragDropHelper_ItemDragged;
			SiCCommonMainWindow mainWindow = (SiCCommonMainWindow)Application.Current.MainWindow;
			Canvas adornerLayer = mainWindow.AdornerLayer;

			// Without an adorner layer the tile is not set up as a drag source or drop target at
			// all.
			if (adornerLayer != null)
			{
				// Drag source only when drag and drop is on globally and either copy/move or
				// delete dragging is allowed; the property callbacks repeat this rule when any of
				// the three changes.
				SiCDragDropHelper.SetIsDragSource(this,
					SiCThumbnailDragDropManager.Instance.DragAndDrop && (IsDragableDelete || IsDragableCopyMove));

				SiCDragDropHelper.SetDropTargetType(this, typeof (SiIDragDropTarget));
				SiCDragDropHelper.SetAdornerLayer(this, adornerLayer);
			}

			MouseEnter += Control_MouseEnter;
			MouseLeave += Control_MouseLeave;
			IsEnabledChanged += SiCAcqAreaImageItemControl_IsEnabledChanged;
			// Applies thumbnails that arrived before the tile was loaded and sets the initial
			// visual states.
			RefreshThumbnailStack();

			// A previous unload of the last tile may have disposed and nulled the timer, so it is
			// rebuilt before subscribing.
			if (_synchronizedMandatoryTimer == null)
			{
				_synchronizedMandatoryTimer = new Timer(3000);
				_synchronizedMandatoryTimer.AutoReset = true;
				_synchronizedMandatoryTimer.Start();
			}
			_synchronizedMandatoryTimer.Elapsed += OnTimerTimeout;

			// Subscribes to the model's SelectionRequested so a model-side request runs the same
			// path as a mouse click.
			SiCAcqAreaImageItemModel model = DataContext as SiCAcqAreaImageItemModel;
			if (model != null)
			{
				RegisterModelEvents(model);
			}

			// Counted so OnUnloaded can tell when the last tile goes away.
			_acqAreaList.Add(this);
		}

		protected virtual void OnUnloaded(RoutedEventArgs e)
		{
			SiCAcqAreaImageItemModel model = DataContext as SiCAcqAreaImageItemModel;
			if (model != null)
			{
				UnRegisterModelEvents(model);
			}

			SiCDragDropHelper.ItemDropped -= DragDropHelper_ItemDropped;
			SiCDragDropHelper.ItemDragStart -= DragDropHelper_ItemDragged;
			MouseEnter -= Control_MouseEnter;
			MouseLeave -= Control_MouseLeave;
			IsEnabledChanged -= SiCAcqAreaImageItemControl_IsEnabledChanged;
			UnregisterScrollViewerChanged();
			// The handler is removed before the timer may be disposed below.
			_synchronizedMandatoryTimer.Elapsed -= OnTimerTimeout;

			if (_acqAreaList.Contains(this))
			{
				_acqAreaList.Remove(this);

				// Only the last tile to unload stops and disposes the shared timer; nulling it
				// lets the next OnLoaded create a fresh one.
				if (_acqAreaList.Count < 1)
				{
					_synchronizedMandatoryTimer.Stop();
					_synchronizedMandatoryTimer.Dispose();
					_synchronizedMandatoryTimer = null;
				}
			}

			// The set is static, so this clears delete options that other tiles registered as
			// well.
			foreach (ECAIAreaType contextKey in _registeredContextBarKeys)
			{
				SiCContextBarManager.Instance.UnregisterOption(contextKey, null);
			}

			_registeredContextBarKeys.Clear();
		}

		#region Drag&Drop

		public static readonly DependencyProperty IsDragOverImageItemProperty;

		/// <summary>
		/// Set by OnDragEnter and OnDragLeave; it selects DragOverState only while the mouse-over
		/// flag is false.
		/// </summary>
		public bool IsDragOverImageItem
		{
			get { return (bool) GetValue(IsDragOverImageItemProperty); }
			set { SetValue(IsDragOverImageItemProperty, value); }
		}

		public static readonly DependencyProperty CanDropOnImageItemProperty;

		/// <summary>
		///     ImageItems können aktuell Dinge von anderen Positionen im Screen oder auch Buttons annehmen.
		///     Dazu muss am Parent, und im dem Fall speziell am Rootelement, CanDropOnPreviewdDragOver=true gesetzt sein
		/// </summary>
		[Browsable(true)]
		[Category("Evvovik")]
		[Description(
			"Gibt an, ob ein Objekt, das per Drag & Drop bewegt wird, erfolgreich auf ein ImageItem gedropped werden kann.")]
		public bool CanDropOnImageItem
		{
			// Written by CanDrop as a side effect so the template can show whether the hovered
			// drop would be accepted.
			get { return (bool) GetValue(CanDropOnImageItemProperty); }

			set { SetValue(CanDropOnImageItemProperty, value); }
		}

		public static readonly DependencyProperty IsContextBarConfirmDropStateProperty;

		[Browsable(true)]
		[Category("Evvovik")]
		[Description(
			"Gibt an, ob gerade ein Bildfeld gedroppt wurde und auf eine Interaktion des Users gewartet wird.")]
		public bool IsContextBarConfirmDropState
		{
			// Set true on the drop target during a tablet-style drop and reset by
			// ResetDropTargetProperties.
			get { return (bool) GetValue(IsContextBarConfirmDropStateProperty); }

			set { SetValue(IsContextBarConfirmDropStateProperty, value); }
		}

		/// <summary>
		/// Decides whether dragged data may land here and stores the answer in CanDropOnImageItem;
		/// anything that is not an SiIDragableItemModel, or fits neither branch, gives false.
		/// </summary>
		public virtual bool CanDrop(object dragData)
		{
			bool result = false;
			SiIDragableItemModel dragableItem = dragData as SiIDragableItemModel;
			if (dragableItem != null)
			{
				SiCAcqAreaInfoViewModel dragableImage = dragData as SiCAcqAreaInfoViewModel;
				SiCThumbnailInfoViewModel dragableThumbnail = dragData as SiCThumbnailInfoViewModel;
				// An area tile's data may be copied or moved only to a different area: dragging
				// Pano onto Ortho gives true, Pano onto Pano gives false. Without copy/move
				// permission the check falls to the thumbnail branch.
				if (dragableImage != null && dragableItem.IsDragableCopyMove)
				{
					ECAIAreaType sourceAreaType = dragableImage.AreaType;

					// Copy und move sind nur erlaubt, wenn source und target ungleich sind
					result = sourceAreaType != DataAreaType;
				}
				else if (dragableThumbnail != null)
				{
					ECAIThumbnailArea sourceThumbnailArea = dragableThumbnail.ThumbnailArea;
					ECAIAreaType sourceAreaType = dragableThumbnail.AcqArea;

					// Bei ECAIThumbnailArea.Full muss!!! die AreaType gleich sein. D.h., ein Thumbnail kann von einem trash nur
					// wieder in den selben trash gedropped werden. Abweichende TrashAreas sind für ein Full-Thumbnail ausgeschlossen.
					if (sourceThumbnailArea == ECAIThumbnailArea.Full)
					{
						// A Full thumbnail may only return to its own area: from Pano it is
						// accepted by the Pano tile and refused by every other tile.
						result = sourceAreaType == DataAreaType;
					}
					else
					{
						// Any other thumbnail area is accepted only by a different area, the
						// reverse of the Full rule.
						result = sourceAreaType != DataAreaType;
					}
				}
			}

			CanDropOnImageItem = result;
			return result;
		}

		public void OnDragEnter()
		{
			// The visual refresh uses transitions so the drag-over highlight animates.
			IsDragOverImageItem = true;
			UpdateVisualStates(true);
		}

		public void OnDragLeave()
		{
			IsDragOverImageItem = false;
			UpdateVisualStates(true);
		}

		public static readonly DependencyProperty IsDragableDeleteProperty;

		/// <summary>
		/// Also gates the delete option: it is registered on selection or thumbnail updates only
		/// while this is true.
		/// </summary>
		public bool IsDragableDelete
		{
			get { return (bool) GetValue(IsDragableDeleteProperty); }
			set { SetValue(IsDragableDeleteProperty, value); }
		}

		/// <summary>
		/// Recomputes the drag-source flag with the new value; with global drag on, copy/move off
		/// and delete set to false, the tile stops being a drag source.
		/// </summary>
		private static void IsDragableDeletePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			SiCAcqAreaImageItemControl item = sender as SiCAcqAreaImageItemControl;
			if (item != null)
			{
				bool newValue = (bool) args.NewValue;
				SiCDragDropHelper.SetIsDragSource(item, item.IsDragAndDropEnabledGlobally && (item.IsDragableCopyMove || newValue));
			}
		}

		public static readonly DependencyProperty IsDragableCopyMoveProperty;
		public bool IsDragableCopyMove
		{
			get { return (bool) GetValue(IsDragableCopyMoveProperty); }
			set { SetValue(IsDragableCopyMoveProperty, value); }
		}

		/// <summary>
		/// Same rule as for delete, with the new copy/move value combined with the current delete
		/// permission and global flag.
		/// </summary>
		private static void IsDragableCopyMovePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			SiCAcqAreaImageItemControl item = sender as SiCAcqAreaImageItemControl;
			if (item != null)
			{
				bool newValue = (bool) args.NewValue;
				SiCDragDropHelper.SetIsDragSource(item, item.IsDragAndDropEnabledGlobally && (newValue || item.IsDragableDelete));
			}
		}
		#endregion

		public static readonly DependencyProperty DataThumbnailBarActiveProperty;
		public bool? DataThumbnailBarActive
		{
			get { return (bool?) GetValue(DataThumbnailBarActiveProperty); }
			set { SetValue(DataThumbnailBarActiveProperty, value); }
		}

		/// <summary>
		/// Pushes the value into the bottom background extension's TransformationEnabled; a null
		/// value leaves it as it is.
		/// </summary>
		private static void DataThumbnailBarActivePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			SiCAcqAreaImageItemControl item = sender as SiCAcqAreaImageItemControl;
			if (item != null && item.ValidateCommonMainWindow())
			{
				SiCBackgroundExtensionBottom bottomBg =
					item._commonMainWindow.BackgroundExtensionBottomInstance;

				if (args.NewValue != null) bottomBg.TransformationEnabled = (bool) args.NewValue;

				// If the bottom bar is now disabled while the bottom transformation is active, the
				// window transformation is reset to None.
				if (!bottomBg.TransformationEnabled && SiCUITransformationManager.Instance.GetActiveTransformation().Equals(SiCUITransformationManager.SiEWindowTransformation.Bottom)) // wenn Ordnerleiste nicht aktiv und gerade aktiv --> diese Deactiven
				{
					SiCUITransformationManager.Instance.SetTransformation(SiCUITransformationManager.SiEWindowTransformation.None, false);
				}
			}
		}

		public static readonly DependencyProperty UnmergedClustersProperty;
		public bool? UnmergedClusters
		{
			get { return (bool?) GetValue(UnmergedClustersProperty); }
			set { SetValue(UnmergedClustersProperty, value); }
		}

		/// <summary>
		/// Cluster notification depends on this flag, so the visual states are refreshed without
		/// transitions.
		/// </summary>
		private static void UnmergedClustersPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			SiCAcqAreaImageItemControl item = sender as SiCAcqAreaImageItemControl;
			if (item != null) item.UpdateVisualStates(false);
		}

		public static readonly DependencyProperty DataIsLockedProperty;
		/// <summary>
		/// No change callback; the value is read only when the cluster notification state is next
		/// refreshed.
		/// </summary>
		public bool? DataIsLocked
		{
			get { return (bool?) GetValue(DataIsLockedProperty); }
			set { SetValue(DataIsLockedProperty, value); }
		}

		public static readonly DependencyProperty DataIsImmutableProperty;
		public bool? DataIsImmutable
		{
			get { return (bool?) GetValue(DataIsImmutableProperty); }
			set { SetValue(DataIsImmutableProperty, value); }
		}

		/// <summary>
		/// Recomputes ImmutableVisibility, which also depends on whether the work indicator is
		/// active.
		/// </summary>
		private static void DataIsImmutablePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			SiCAcqAreaImageItemControl item = sender as SiCAcqAreaImageItemControl;
			if (item != null) item.UpdateImmutableState();
		}

		public static readonly DependencyProperty DataIsSelectedProperty;
		public bool? DataIsSelected
		{
			get { return (bool?) GetValue(DataIsSelectedProperty); }
			set { SetValue(DataIsSelectedProperty, value); }
		}

		/// <summary>
		/// On selection the tile tracks window size and scroll changes and may register its delete
		/// option; on deselection both are undone.
		/// </summary>
		private static void DataIsSelectedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			SiCAcqAreaImageItemControl item = sender as SiCAcqAreaImageItemControl;
			if (item != null)
			{
				if ((bool)args.NewValue)
				{
					// Selected tiles react to window widening so they can be scrolled back into
					// view.
					item.RegisterScrollViewerChanged();

					// The delete option needs at least one thumbnail as of the last refresh, an
					// area in the range Invalid up to but excluding Max, and delete permission;
					// with zero thumbnails nothing is registered.
					if (item._thumbCount > 0 &&
					    item.DataAreaType >= ECAIAreaType.Invalid &&
					    item.DataAreaType < ECAIAreaType.Max &&
					    item.IsDragableDelete)
					{
						RegisterContextBarOption(item);

						_lastSelectedElement = item;
					}
				}
				else
				{
					// Deselection removes the size and scroll handlers and the delete option for
					// this area type.
					item.UnregisterScrollViewerChanged();

					// Der DeleteButton soll nein angezeigt werden, wenn das Bild nicht ausgewählt ist
					SiCContextBarManager.Instance.UnregisterOption(item.DataAreaType, null);
				}

				// Runs for both branches so pennant, icon and cluster states match the new
				// selection.
				item.UpdateVisualStates(false);
			}
		}

		/// <summary>
		/// Registers this tile's delete command under its area type and records the key so
		/// OnUnloaded can unregister it; the HashSet keeps each area type once.
		/// </summary>
		private static void RegisterContextBarOption(SiCAcqAreaImageItemControl element)
		{
			SiCContextBarManager.Instance.RegisterOption(element.DataAreaType, element.DeleteImageCommand);
			_registeredContextBarKeys.Add(element.DataAreaType);
		}

		private SiCRelayCommand _deleteCommand;

		/// <summary>
		/// Created once and reused, so each registration passes the same command instance for this
		/// tile.
		/// </summary>
		private SiCRelayCommand DeleteImageCommand
		{
			get
			{
				if (_deleteCommand == null)
				{
					_deleteCommand = new SiCRelayCommand(doDelete);
				}

				return _deleteCommand;
			}
		}

		/// <summary>
		/// Posts a Delete only while the tile is selected at the moment the command runs.
		/// </summary>
		private void doDelete(object obj)
		{
			if (DataIsSelected.Value)
			{
				PostResponseMessage(SiEAreaSelectionType.Delete);
			}
		}

		private SiCRelayCommand _copyCommand;

		private SiCRelayCommand CopyImageCommand
		{
			get
			{
				if (_copyCommand == null)
				{
					_copyCommand = new SiCRelayCommand(doCopy);
				}

				return _copyCommand;
			}
		}

		/// <summary>
		/// Runs on the drag source from the tablet context bar; it posts a Copy toward the area of
		/// the shared drop target. The Click type makes PostResponseMessage send at once instead of
		/// opening the menu.
		/// </summary>
		private void doCopy(object obj)
		{
			PostResponseMessage(SiEAreaSelectionType.Copy, SiESelectionClickType.Click, _dropTargetControl.DataAreaType);
		}

		private SiCRelayCommand _moveCommand;

		private SiCRelayCommand MoveImageCommand
		{
			get
			{
				if (_moveCommand == null)
				{
					_moveCommand = new SiCRelayCommand(doMove);
				}

				return _moveCommand;
			}
		}

		/// <summary>
		/// Like doCopy but posts a Move toward the shared drop target's area.
		/// </summary>
		private void doMove(object obj)
		{
			PostResponseMessage(SiEAreaSelectionType.Move, SiESelectionClickType.Click, _dropTargetControl.DataAreaType);
		}

		private void RegisterScrollViewerChanged()
		{
			// _commonMainWindow is set only by ValidateCommonMainWindow, so it is called first.
			if (ValidateCommonMainWindow()) _commonMainWindow.SizeChanged += _commonMainWindow_SizeChanged;
			// No scroll tracking when no ScrollViewer ancestor was found on load.
			if (parentScroller != null) parentScroller.ScrollChanged += parentScroller_ScrollChanged;
		}

		private void UnregisterScrollViewerChanged()
		{
			// Uses the cached window only; if it was never validated there is nothing to remove.
			if (_commonMainWindow != null) _commonMainWindow.SizeChanged -= _commonMainWindow_SizeChanged;
			if (parentScroller != null) parentScroller.ScrollChanged -= parentScroller_ScrollChanged;
		}

		/// <summary>
		/// Only width changes count; each sets the flag and starts the 200 ms one-shot timer that
		/// clears it, so scroll changes shortly after a resize can bring the tile into view.
		/// </summary>
		private void _commonMainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (e.WidthChanged)
			{
				_mainWindowWidthChanged = true;

				if (_timerMainWindowWidthChangeTimeout == null)
				{
					_timerMainWindowWidthChangeTimeout = new Timer(200);
					_timerMainWindowWidthChangeTimeout.AutoReset = false;
					_timerMainWindowWidthChangeTimeout.Elapsed += OnMainWindowWidthChangeTimeout;
				}
				_timerMainWindowWidthChangeTimeout.Start();
			}
		}

		/// <summary>
		/// Timers fire on a thread-pool thread, so the flag is cleared through the tile's
		/// dispatcher.
		/// </summary>
		protected void OnMainWindowWidthChangeTimeout(object sender, ElapsedEventArgs e)
		{
			this.Dispatcher.BeginInvoke(
				(System.Threading.ThreadStart) MainWindowWidthChangeTimeout, null);
		}

		protected void MainWindowWidthChangeTimeout()
		{
			_mainWindowWidthChanged = false;
		}

		/// <summary>
		/// Handles scrolling only while a recent width change is pending; other scrolling leaves
		/// the tile where it is.
		/// </summary>
		private void parentScroller_ScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			if (_mainWindowWidthChanged)
			{
				ScrollViewer scroller = sender as ScrollViewer;
				if (scroller != null)
				{
					// Top-left corner of the tile in the scroller's coordinates.
					Point relativePoint = this.TransformToAncestor(scroller)
						.Transform(new Point(0, 0));

					// Brings the tile into view when its left edge lies beyond the viewport width
					// or closer to the left than its own Width, e.g. viewport 800 and X 900, or
					// Width 100 and X 50. An unset Width is NaN, so the second test is then false.
					if (e.ViewportWidth < relativePoint.X || relativePoint.X < Width)
					{
						this.BringIntoView();
					}
				}
			}
		}

		public static readonly DependencyProperty DataAreaTypeProperty;
		public ECAIAreaType DataAreaType
		{
			get { return (ECAIAreaType) GetValue(DataAreaTypeProperty); }
			set { SetValue(DataAreaTypeProperty, value); }
		}

		/// <summary>
		/// Appends two position anchors, one keyed by the area type's name and one by its menu
		/// group, and sets an automation id such as the type name followed by "Pano"; earlier
		/// anchors are not removed.
		/// </summary>
		private static void DataAreaTypePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			SiCAcqAreaImageItemControl item = sender as SiCAcqAreaImageItemControl;
			if (item != null)
			{
				SiCPositionAnchorCollection anchors = SiCPositionAnchor.GetPositionAnchors(item);
				anchors.Add(new SiCPositionAnchor(new SiCStepMenuPositionKey(SiEMenuTarget.AreaType,
					SiEMenuTargetKind.EnumValue, args.NewValue.ToString())));
				anchors.Add(new SiCPositionAnchor(new SiCStepMenuPositionKey(item.TranslateAreaTypeToMenuTarget((ECAIAreaType) args.NewValue), SiEMenuTargetKind.Group, "")));
				AutomationProperties.SetAutomationId(item, item.GetType().Name + args.NewValue);
			}
		}

		public static readonly DependencyProperty DataIsObligatoryProperty;
		/// <summary>
		/// No change callback; the shared timer tick and UpdateActivationState read it, and a null
		/// value leaves the pennant state unchanged.
		/// </summary>
		public bool? DataIsObligatory
		{
			get { return (bool?) GetValue(DataIsObligatoryProperty); }
			set { SetValue(DataIsObligatoryProperty, value); }
		}

		public static readonly DependencyProperty ThumbnailListProperty;

		/// <summary>
		/// SiSThumbnailInfo returned vom Core
		/// </summary>
		[Browsable(true)]
		[Category("Evvovik")]
		[Description("List der Thumbnail Infos")]
		public SiSThumbnailInfo ThumbnailList
		{
			get { return (SiSThumbnailInfo) GetValue(ThumbnailListProperty); }
			set { SetValue(ThumbnailListProperty, value); }
		}

		/// <summary>
		/// Applies one thumbnail message to the private list, keeps the delete option in line with
		/// the result, then re-sorts and refreshes the shown image. Null values are ignored.
		/// </summary>
		private static void ThumbnailListPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			SiCAcqAreaImageItemControl item = sender as SiCAcqAreaImageItemControl;
			if (item != null && args.NewValue != null)
			{
				SiSThumbnailInfo thumbnailInfo = (SiSThumbnailInfo) args.NewValue;
				if (thumbnailInfo != null)
				{
					switch (thumbnailInfo.eMsgAction)
					{
						case SiEMessageAction.Add:
							// An Add is applied only when a new thumbnail is flagged or its
							// thumbnail area is valid; otherwise the list is left as it is.
							if (thumbnailInfo.m_bNewThumbnailAvailable || !thumbnailInfo.m_eThumbnailArea.Equals(ECAIThumbnailArea.Invalid))
							{
								item.AddThumbnail(thumbnailInfo);

								// _thumbCount is not refreshed until the end of this method, so
								// this check uses only selection and delete permission.
								if (item.DataIsSelected == true && item.IsDragableDelete)
								{
									RegisterContextBarOption(item);

									_lastSelectedElement = item;
								}
							}
							break;
						case SiEMessageAction.Delete:
							// Removal parses the GUID with the Guid constructor, unlike the
							// TryParse used for updates.
							item.RemoveThumbnail(thumbnailInfo);

							// Restbild darf nicht löschbar sein
							SiCContextBarManager.Instance.UnregisterOption(item.DataAreaType, null);
							break;
						case SiEMessageAction.Update:
							// An update for a GUID that is not in the list, or cannot be parsed,
							// is handled as an Add.
							if (!item.UpdateThumbnail(thumbnailInfo))
							{
								goto case SiEMessageAction.Add;
							}

							// Not selected or not deletable removes the delete option, selected
							// and deletable registers it; a null selection with delete allowed
							// changes nothing.
							if (item.DataIsSelected == false || !item.IsDragableDelete)
							{
								// Die ausgewählten Bilder haben einen DeleteButton
								SiCContextBarManager.Instance.UnregisterOption(item.DataAreaType, null);
							}
							else if (item.DataIsSelected == true)
							{
								RegisterContextBarOption(item);

								_lastSelectedElement = item;
							}
							break;
					}

					// Runs after every action, so the shown image is the last entry in sort order.
					item.SortThumbnails();
					item.RefreshThumbnailStack();
				}
			}
		}

		public static readonly DependencyProperty ImmutableVisibilityProperty;
		[Browsable(true)]
		[Category("Evvovik")]
		[Description("Visibility des Immutables")]
		public Visibility ImmutableVisibility
		{
			// Derived in UpdateImmutableState rather than set from outside.
			get { return (Visibility) GetValue(ImmutableVisibilityProperty); }
			set { SetValue(ImmutableVisibilityProperty, value); }
		}

		public static readonly DependencyProperty GUIDImageSourceProperty;
		[Browsable(true)]
		[Category("Evvovik")]
		[Description("MyDescription")]
		public ImageSource GUIDImageSource
		{
			// The thumbnail image shown by the tile; during a tablet-style drop the target shows
			// the dragged image here for a while.
			get { return (ImageSource) GetValue(GUIDImageSourceProperty); }
			set { SetValue(GUIDImageSourceProperty, value); }
		}

		public static readonly DependencyProperty IsMandatoryVisibleProperty;
		[Browsable(true)]
		[Category("Evvovik")]
		[Description("MyDescription")]
		public bool IsMandatoryVisible
		{
			// Set by each shared timer tick; true only for an obligatory tile with no thumbnails.
			get { return (bool)GetValue(IsMandatoryVisibleProperty); }
			set { SetValue(IsMandatoryVisibleProperty, value); }
		}

		public static readonly DependencyProperty MousePressedProperty;
		[Browsable(true)]
		[Category("Evvovik")]
		[Description("MyDescription")]
		public bool MousePressed
		{
			// True from left button down until button up or mouse leave.
			get { return (bool)GetValue(MousePressedProperty); }
			set { SetValue(MousePressedProperty, value); }
		}

		public static readonly DependencyProperty WorkindicatorDataProperty;

		public SWorkIndicatorMsgData WorkindicatorData
		{
			get { return (SWorkIndicatorMsgData) GetValue(WorkindicatorDataProperty); }
			set { SetValue(WorkindicatorDataProperty, value); }
		}

		/// <summary>
		/// Reacts only to messages whose sID equals this tile's area type name, e.g. "Pano" on the
		/// Pano tile: any event other than Hide turns the work indicator on, Hide turns it off.
		/// SetCurrentValue keeps any binding on the flag.
		/// </summary>
		private static void ActualMsgDataPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			SiCAcqAreaImageItemControl item = sender as SiCAcqAreaImageItemControl;
			if (item != null)
			{
				if (item.WorkindicatorData != null)
				{
					if (item.WorkindicatorData.sID.Equals(item.DataAreaType.ToString()))
					{
						if (item.WorkindicatorData.eEvent != EWorkIndicatorEvent.Hide)
						{
							item.SetCurrentValue(WorkIndicatorActivatedProperty, true);
						}
						else
						{
							item.SetCurrentValue(WorkIndicatorActivatedProperty, false);
						}
					}
				}
			}
		}

		public static readonly DependencyProperty WorkIndicatorActivatedProperty;

		public bool WorkIndicatorActivated
		{
			get { return (bool) GetValue(WorkIndicatorActivatedProperty); }
			set { SetValue(WorkIndicatorActivatedProperty, value); }
		}

		/// <summary>
		/// Refreshes pennant and cluster states with transitions; ImmutableVisibility, which also
		/// depends on this flag, is recomputed only when DataIsImmutable changes.
		/// </summary>
		private static void OnWorkIndicatorActivatedChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			SiCAcqAreaImageItemControl item = source as SiCAcqAreaImageItemControl;
			item.UpdateVisualStates(true);
		}

		public static readonly DependencyProperty IsDragAndDropEnabledGloballyProperty;

		public bool IsDragAndDropEnabledGlobally
		{
			get { return (bool)GetValue(IsDragAndDropEnabledGloballyProperty); }
			// Private setter; the value normally arrives through the binding set in the
			// constructor.
			private set { SetValue(IsDragAndDropEnabledGloballyProperty, value); }
		}

		/// <summary>
		/// Drag source requires the new global value and at least one of the two drag permissions.
		/// </summary>
		private static void IsDragAndDropEnabledGloballyPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			SiCAcqAreaImageItemControl item = sender as SiCAcqAreaImageItemControl;
			if (args.NewValue != null) SiCDragDropHelper.SetIsDragSource(item, 
				(bool)args.NewValue && (item.IsDragableCopyMove || item.IsDragableDelete));
		}

		/// <summary>
		/// Every loaded tile gets this static event; when a tile starts a drag, each tile removes
		/// its own deferred reset handler from all windows so a pending one does not run during the
		/// new drag.
		/// </summary>
		private void DragDropHelper_ItemDragged(object sender, SiCDragDropEventArgs e)
		{
			if (e.DragSource is SiCAcqAreaImageItemControl)
			{
				foreach (Window window in Application.Current.Windows)
				{
					if (window != null) window.PreviewMouseUp -= Window_PreviewMouseUp;
				}
			}
		}

		private void ResetDropTargetProperties()
		{
			// Context Bar Optionen löschen
			SiCContextBarManager.Instance.UnregisterOption(SiEAreaSelectionType.Copy, null);
			// Copy and move options are removed first, even when no drop target is recorded.
			SiCContextBarManager.Instance.UnregisterOption(SiEAreaSelectionType.Move, null);

			// Without a recorded target there is no preview to undo.
			if (_dropTargetControl == null)
				return;

			// Visuelles Feedback für das neue Bild rückgängig machen
			_dropTargetControl.IsContextBarConfirmDropState = false;
			// Restores the image saved when the tablet preview was set.
			_dropTargetControl.GUIDImageSource = _dropTargetPreviousImage;
		}

		/// <summary>
		/// Every loaded tile receives the static drop event; only the tile that was dragged acts on
		/// it.
		/// </summary>
		private void DragDropHelper_ItemDropped(object sender, SiCDragDropEventArgs e)
		{
			if (e.DragSource is SiCAcqAreaImageItemControl && e.DragSource == this)
			{
				SiCAcqAreaImageItemControl dragSource = e.DragSource as SiCAcqAreaImageItemControl;
				// Tablet style uses context-bar options and a preview on the target instead of a
				// step menu.
				bool isContextBarMode = SiCThemeSettings.CurrentControlStyle == EControlStyle.Tablet;

				// Undoes any preview and copy/move options left from an earlier drop before
				// handling this one.
				if (isContextBarMode)
					ResetDropTargetProperties();

				// A drop outside any target ends here.
				if (e.DragTarget == null)
					return;

				if (e.DragTarget is SiCAcqAreaImageItemControl)
				{
					// Stored statically so the copy and move commands and the mouse-up reset can
					// find the target later.
					_dropTargetControl = e.DragTarget as SiCAcqAreaImageItemControl;

					if (_dropTargetControl != null)
					{
						if (isContextBarMode)
						{
							// Visuelles Feedback für das neue Bild setzen.
							// Speichern des bisherigen Bildes, kann am Ende auch wieder zurückgesetzt werden
							_dropTargetPreviousImage = _dropTargetControl.GUIDImageSource;
							// Shows the dragged image on the target and marks it as waiting for
							// the user's choice; the saved image is restored when the choice is
							// reset.
							_dropTargetControl.GUIDImageSource = _imageInformation.Image.ImageSource;
							_dropTargetControl.IsContextBarConfirmDropState = true;
						}

						// Unregister option from last selected element
						if (_lastSelectedElement != null)
						{
							// The target takes over, so the delete option of the last selected
							// tile is removed until the mouse-up handler restores it.
							SiCContextBarManager.Instance.UnregisterOption(_lastSelectedElement.DataAreaType, null);
						}

						// Send Response Message
						dragSource.PostResponseMessage(SiEAreaSelectionType.Copy,
							SiESelectionClickType.ClickOutsideSelectionArea, _dropTargetControl.DataAreaType,
							_dropTargetControl.DataIsSelected.Value);
					}
				}
				else if (e.DragTarget.GetType() == typeof(Controls.SelectionList.DockIconPresenter.SiCDockListViewItem))
				{
					SiCDockIconPresenterViewModel dockIconModel = ((Controls.SelectionList.DockIconPresenter.SiCDockListViewItem) e.DragTarget).DataContext as SiCDockIconPresenterViewModel;
					if (dockIconModel != null)
					{
						SiEDockIcon dockIcon = dockIconModel.DockIcon;
						if (dockIcon.Equals(SiEDockIcon.Trash) || dockIcon.Equals(SiEDockIcon.PhotoModeTrash))
						{
							Controls.SelectionList.DockIconPresenter.SiCDockListViewItem dropDockIcon =
								e.DragTarget as Controls.SelectionList.DockIconPresenter.SiCDockListViewItem;

							if (dropDockIcon != null)
							{
								// Clears the icon's drag-over highlight before posting the Delete
								// for the dragged tile.
								dropDockIcon.IsDragOverDockIcon = false;

								dragSource.PostResponseMessage(SiEAreaSelectionType.Delete);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Looks up the selection list key in three steps: the key attached to this element, then
		/// the nearest SiISelectionList in the visual tree, then one found from the data context;
		/// it may still be null.
		/// </summary>
		private SiCSelectionListKey ListKey
		{
			get
			{
				SiCSelectionListKey listKey = SiCSelectionListManager.GetSelectionListKey(this);

				if (listKey == null)
				{
					SiISelectionList list = (SiISelectionList) SiCVisualTreeTools.FindParent(
						this, typeof (SiISelectionList), true);
					if (list != null)
					{
						listKey = list.GuiElementKey;
					}

					if (listKey == null && DataContext != null)
					{
						list = (SiISelectionList) SiCDataContext.FindParent(DataContext, typeof (SiISelectionList), true);
						if (list != null)
						{
							listKey = list.GuiElementKey;
						}
					}
				}

				return listKey;
			}
		}

		/// <summary>
		/// Dictionary lookup with SiEMenuTarget.Invalid for unmapped types.
		/// </summary>
		protected SiEMenuTarget TranslateAreaTypeToMenuTarget(ECAIAreaType type)
		{
			if (dictTypeToMenuTarget.ContainsKey(type))
				return dictTypeToMenuTarget[type];

			return SiEMenuTarget.Invalid;
		}

		/// <summary>
		/// Builds a selection-list response for the bound item and either sends it or, for a drop
		/// outside the selection area, defers sending until the user picks copy or move.
		/// </summary>
		public void PostResponseMessage(SiEAreaSelectionType selectionType,
			SiESelectionClickType clickType = SiESelectionClickType.Click,
			ECAIAreaType destinationArea = ECAIAreaType.Invalid,
			bool isSelected = false)
		{
			// Only items implementing SiISelectionListItem can produce a response; otherwise
			// nothing is sent.
			SiISelectionListItem model = DataContext as SiISelectionListItem;
			if (model == null) return;

			SiSMessageWFASelectionListData responseData = new SiSMessageWFASelectionListData
			{
				selectionListKey = ListKey, 
				selectionClickType = clickType
			};

			SiIItemViewModelResponseBuilder builder = SiCItemViewModelResponseFactory.CreateResponseBuilder(model);
			if (builder != null)
				if (builder.BuildResponseMessage(model, ref responseData))
					if (responseData.m_AcqAreaInfo != null)
					{
						// Nothing is sent unless a builder exists, it builds the message and the
						// message carries area info; the destination and selection type are then
						// written into it.
						responseData.m_AcqAreaInfo.m_eDestinationAreaType = destinationArea;
						responseData.m_AcqAreaInfo.m_eSelectionType = selectionType;

						// This click type comes from a tile-to-tile drop; the response is held
						// until the user chooses.
						if (clickType == SiESelectionClickType.ClickOutsideSelectionArea)
						{
							// Create CreationAIDestination that we need here
							SiEMenuTarget menuDestination = SiEMenuTarget.AreaTypeFix1;
							// Set when an older menu had to be deleted, so the new one is shown
							// later through the dispatcher.
							bool deleteOldMenu = false;
							// Same pairs as the dictionary, but unmapped areas fall back to
							// AreaTypeFix1 here rather than Invalid.
							switch (destinationArea)
							{
								case ECAIAreaType.Pano:
									menuDestination = SiEMenuTarget.AreaTypePano;
									break;
								case ECAIAreaType.ChinLeft:
									menuDestination = SiEMenuTarget.AreaTypeChinLeft;
									break;
								case ECAIAreaType.ChinRight:
									menuDestination = SiEMenuTarget.AreaTypeChinRight;
									break;
								case ECAIAreaType.ChinUp:
									menuDestination = SiEMenuTarget.AreaTypeChinUp;
									break;
								case ECAIAreaType.Occ_Lat:
									menuDestination = SiEMenuTarget.AreaTypeOccLat;
									break;
								case ECAIAreaType.Palate:
									menuDestination = SiEMenuTarget.AreaTypePalate;
									break;
								case ECAIAreaType.Ant45:
									menuDestination = SiEMenuTarget.AreaTypeAnt45;
									break;
								case ECAIAreaType.Ortho:
									menuDestination = SiEMenuTarget.AreaTypeOrtho;
									break;
								case ECAIAreaType.Tra45:
									menuDestination = SiEMenuTarget.AreaTypeTra45;
									break;
								case ECAIAreaType.Fix:
									menuDestination = SiEMenuTarget.AreaTypeFix;
									break;
								case ECAIAreaType.Lpos:
									menuDestination = SiEMenuTarget.AreaTypeLpos;
									break;
								case ECAIAreaType.Rpos:
									menuDestination = SiEMenuTarget.AreaTypeRpos;
									break;
								case ECAIAreaType.Pe:
									menuDestination = SiEMenuTarget.AreaTypePe;
									break;
								case ECAIAreaType.Fix1:
									menuDestination = SiEMenuTarget.AreaTypeFix1;
									break;
								default:
									menuDestination = SiEMenuTarget.AreaTypeFix1;
									break;
							}

							// Don't allow multiple instances of AdapterMenus (""DragDrop"" case)
							if (_currentUserRequestStepMenuAdapter != null)
							{
								// The old menu is removed before a new one is made.
								_currentUserRequestStepMenuAdapter.DeleteMenu();
								deleteOldMenu = true;
								_currentUserRequestStepMenuAdapter = null;
							}

							// Show Menu
							// Note: The Dock isn't updated here yet. This is done after the Move/Copy by core
							string moveText = SiCLanguageManager.TranslateString("IDS_Button_Move", "");
							// Kompatibilität XP Bildfamilien
							ImageBrush moveImage = Application.Current.TryFindResource("IDI_ImageStackMove") as ImageBrush;
							// The icons are optional: if the resources are not found the buttons
							// get a null image.
							ImageSource moveSource = null;
							if (moveImage != null)
							{
								moveSource = moveImage.ImageSource;
							}
							string copyText = SiCLanguageManager.TranslateString("IDS_Button_Copy", "");
							// Kompatibilität XP Bildfamilien
							ImageBrush copyImage = Application.Current.TryFindResource("IDI_ImageStackCopy") as ImageBrush;
							ImageSource copySource = null;
							if (copyImage != null)
							{
								copySource = copyImage.ImageSource;
							}
							SiCDynamicConfirmButtonInformation moveButton = new SiCDynamicConfirmButtonInformation(
								moveText, moveSource);
							SiCDynamicConfirmButtonInformation copyButton = new SiCDynamicConfirmButtonInformation(
								copyText, copySource);

							// Sets the selection type by which button was pressed and sends the
							// captured response; an ID matching neither button sends nothing. The
							// adapter reference is cleared in every case.
							EventHandler<SiCUserRequestConfirmedEventArgs> confirmed = (sender, args) =>
							{
								if (args.ID == copyButton.ID)
								{
									responseData.m_AcqAreaInfo.m_eSelectionType = SiEAreaSelectionType.Copy;
									SendResponse(responseData);
								}
								else if (args.ID == moveButton.ID)
								{
									responseData.m_AcqAreaInfo.m_eSelectionType = SiEAreaSelectionType.Move;
									SendResponse(responseData);
								}

								_currentUserRequestStepMenuAdapter = null;
							};

							if (SiCThemeSettings.CurrentControlStyle == EControlStyle.Tablet)
							{
								// Tablet style shows copy and move options in the context bar;
								// their commands post new responses toward the shared drop target.
								RegisterContextOptions();
							}
							else
							{
								// Vertical offset handed to the menu adapter.
								double yoffset = 150;
								if (deleteOldMenu)
								{
									// After deleting an old menu, the new one is shown later
									// through the dispatcher rather than in this call.
									Dispatcher.BeginInvoke(new Action(() =>
									{
										_currentUserRequestStepMenuAdapter =
											SiCUserRequestStepMenuAdapter.Show(
												new SiCMenuKey(menuDestination, SiEMenuTargetKind.Group),
												confirmed,
												string.Empty,
												Orientation.Horizontal,
												yoffset,
												copyButton,
												moveButton);
									}), DispatcherPriority.Normal, null);
								}
								else
								{
									_currentUserRequestStepMenuAdapter =
										SiCUserRequestStepMenuAdapter.Show(
											new SiCMenuKey(menuDestination, SiEMenuTargetKind.Group),
											confirmed,
											string.Empty,
											Orientation.Horizontal,
											yoffset,
											copyButton,
											moveButton);
								}
							}

							// Nothing is sent now; the confirm handler or context-bar command
							// sends later.
							return;
						}

						// Every other click type is sent at once.
						SiCSelectionListManager.Instance.Send(responseData);
					}
		}

		protected void SendResponse(SiSMessageWFASelectionListData data)
		{
			// Used by the menu confirm handler to send the held response.
			SiCSelectionListManager.Instance.Send(data);
		}

		#region Handling of Events
		private void SiCAcqAreaImageItemControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Updating without transitions switches the tile to or from the Disabled state.
			UpdateActivationState(false);
		}
		#endregion

		#region Visual States
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Starts the new template in the unselected look; UpdateActivationState moves it
			// later.
			VisualStateManager.GoToState(this, "IconFront", false);
			VisualStateManager.GoToState(this, "PennantsLarge", true);
		}

		private void Control_MouseEnter(object sender, MouseEventArgs e)
		{
			_mouseOver = true;
			UpdateVisualStates(true);
		}

		private void Control_MouseLeave(object sender, MouseEventArgs e)
		{
			_mouseOver = false;
			// Leaving the tile also cancels a pending press, so the pressed look does not stay.
			this.SetCurrentValue(MousePressedProperty, false);
			UpdateVisualStates(true);
		}

		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			this.SetCurrentValue(MousePressedProperty, false);
			base.OnMouseLeftButtonUp(e);
			// Marking the event handled stops parent list items from handling the same click.
			e.Handled = true;
			HandleSelectionRequest();
		}

		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);
			e.Handled = true;
			// Handled here as well, so the button down does not bubble past the tile.
			this.SetCurrentValue(MousePressedProperty, true);
		}

		/// <summary>
		/// Shared by mouse clicks and model SelectionRequested events: it adjusts the bottom bar,
		/// posts the level-2 area message and then the Click response.
		/// </summary>
		private void HandleSelectionRequest()
		{
			if (ValidateCommonMainWindow())
			{
				SiCBackgroundExtensionBottom backgroundExtensionBottom = _commonMainWindow.BackgroundExtensionBottomInstance;
				if (backgroundExtensionBottom != null)
				{
					if (!backgroundExtensionBottom.TransformationEnabled)
					{
						// With the bottom bar disabled, an active bottom transformation is reset
						// to None.
						if (SiCUITransformationManager.Instance.GetActiveTransformation().Equals(SiCUITransformationManager.SiEWindowTransformation.Bottom))
						{
							// Hier muss eigentlich der RestoreTransformation aufgerufen werden weil sonst die anderen Transformationen nicht mehr funktionieren da sie am Stack vor der Bottom Transformation liegen.
							// Das funktioniert aber nicht.
							// Wenn ein RestoreTransformation gemacht wird, dann werden die Dock Icons wieder sichtbar, die aber nicht wieder deaktiviert werden.
							SiCUITransformationManager.Instance.SetTransformation(SiCUITransformationManager.SiEWindowTransformation.None, false);
						}
					}
					else
					{
						// With the bottom bar enabled, its thumbnail container is set to no active
						// view option.
						backgroundExtensionBottom.ThumbnailContainer.ActiveViewOption = SiEThumbnailBarViewOptions.None;
					}
				}
			}

			// Set CAI during onSelectionListResponse 201710 because otherwise Rainbow doesn't work with list area views (camera list etc)
			new SiCAPIMessageGUIAcqFieldControlLevel2().Post(DataAreaType);

			// The area message goes out first, then the Click selection response.
			PostResponseMessage(SiEAreaSelectionType.Click);
		}

		// Remove image only when mouse is over image control
		protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
		{
			// Right button up deletes the last thumbnail in sort order for this area through the
			// thumbnail bar.
			base.OnMouseRightButtonUp(e);
			DeleteLastThumbnail();
			e.Handled = true;
		}

		private void UpdateVisualStates(bool useTransitions)
		{
			// Activation state runs first, then cluster notification.
			UpdateActivationState(useTransitions);
			UpdateClusterNotificationState(useTransitions);
		}

		private void UpdateImmutableState()
		{
			// Visible only when immutable and no work indicator is active.
			if (!WorkIndicatorActivated)
			{
				if (DataIsImmutable.Value)
				{
					ImmutableVisibility = Visibility.Visible;
				}
				else
				{
					ImmutableVisibility = Visibility.Collapsed;
				}
			}
			else
			{
				ImmutableVisibility = Visibility.Collapsed;
			}
		}

		private void UpdateClusterNotificationState(bool useTransitions)
		{
			if (!WorkIndicatorActivated)
			{
				// On only when locked, immutable and unmerged all have values, the tile is neither
				// locked nor immutable, and clusters are unmerged; any null gives Off.
				if (DataIsLocked.HasValue && DataIsImmutable.HasValue && UnmergedClusters.HasValue && !DataIsLocked.Value && !DataIsImmutable.Value && UnmergedClusters.Value)
				{
					VisualStateManager.GoToState(this, "ClusterNotificationOn", useTransitions);
				}
				else
				{
					VisualStateManager.GoToState(this, "ClusterNotificationOff", useTransitions);
				}
			}
			else
			{
				// An active work indicator hides the cluster notification.
				VisualStateManager.GoToState(this, "ClusterNotificationOff", useTransitions);
			}
		}

		protected void OnTimerTimeout(Object sender, ElapsedEventArgs e)
		{
			// Each loaded tile's handler runs on a timer thread and posts its check to the
			// application dispatcher.
			Application.Current.Dispatcher.BeginInvoke(
				(System.Threading.ThreadStart) TimerChangeTimeout, null);
		}

		/// <summary>
		/// Sets the mandatory marker from the obligatory flag and the current list count on each
		/// tick.
		/// </summary>
		protected void TimerChangeTimeout()
		{
			// A null DataIsObligatory counts as not obligatory. The timer ticks for all tiles,
			// including ones not yet bound.
			if (DataIsObligatory == true && _thumbnailList.Count == 0)
			{
				this.SetCurrentValue(IsMandatoryVisibleProperty, true);
			}
			else
			{
				this.SetCurrentValue(IsMandatoryVisibleProperty, false);
			}
		}

		private void UpdateActivationState(bool useTransitions)
		{
			// Obligatory with no thumbnails gives PennantsOff; a known obligatory value otherwise
			// gives PennantsOn; a null value leaves the pennant state unchanged.
			if (DataIsObligatory.HasValue && (DataIsObligatory.Value && _thumbnailList.Count == 0))
			{
				VisualStateManager.GoToState(this, "PennantsOff", useTransitions);
			}
			else if (DataIsObligatory.HasValue && !(DataIsObligatory.Value && _thumbnailList.Count == 0))
			{
				VisualStateManager.GoToState(this, "PennantsOn", useTransitions);
			}

			if (DataIsSelected.HasValue && DataIsSelected.Value)
			{
				// Wenn ein nicht sichtbares Item selektiert wird, dann scrolle die Liste so viel nach hinten, damit das Bild sichtbar wird
				// Sowas kann zum Beispiel bei einem hochgeladenem Case vorkommen

				if (_activeState != SiEToggleActivationStates.Active)
				{
					this.BringIntoView();
				}
				_activeState = SiEToggleActivationStates.Active;
			}
			else
			{
				_activeState = SiEToggleActivationStates.Inactive;
			}

			// Icon and pennant-size states follow selection; nothing in this method sets Ignore.
			switch (_activeState)
			{
				case SiEToggleActivationStates.Inactive:
					VisualStateManager.GoToState(this, "IconFront", false);
					VisualStateManager.GoToState(this, "PennantsLarge", true);
					break;
				case SiEToggleActivationStates.Active:
					VisualStateManager.GoToState(this, "IconBack", false);
					VisualStateManager.GoToState(this, "PennantsSmall", true);
					break;
				case SiEToggleActivationStates.Ignore:
					break;
			}

			// Mouse-over wins over drag-over, and a disabled tile shows Disabled whatever the
			// mouse does.
			if (IsEnabled)
			{
				if (_mouseOver)
				{
					VisualStateManager.GoToState(this, "MouseOver", useTransitions);
				}
				else if (IsDragOverImageItem)
				{
					VisualStateManager.GoToState(this, "DragOverState", useTransitions);
				}
				else
				{
					VisualStateManager.GoToState(this, "Normal", useTransitions);
				}
			}
			else
			{
				VisualStateManager.GoToState(this, "Disabled", useTransitions);
			}
		}
		#endregion
		
		#region Lazarus Block
		private void AddThumbnail(SiSThumbnailInfo thumb)
		{
			// Appended unsorted; the ThumbnailList callback sorts afterwards.
			_thumbnailList.Add(new SiCDockBarThumbnailInformation(thumb));
		}

		private void SortThumbnails()
		{
			_thumbnailList.Sort(new SiCDockBarThumbnailInformationSortComparer());
		}

		/// <summary>
		/// Asks the thumbnail bar to delete the last thumbnail by GUID and area; the private list
		/// changes only when the resulting Delete message arrives. An empty list does nothing.
		/// </summary>
		private void DeleteLastThumbnail()
		{
			int thumbnailCount = _thumbnailList.Count;
			if (thumbnailCount > 0)
			{
				SiCSelectionListContainer selectionListContainer =
					SiCSelectionListManager.Instance.GetTilePresenterBar(SiESelectionTarget.ThumbBar);
				// Only a thumbnail bar of type SiCTilePresenterThumbBar can perform the delete.
				if (selectionListContainer != null && selectionListContainer is Thumbnail.SiCTilePresenterThumbBar)
				{
					((Thumbnail.SiCTilePresenterThumbBar) selectionListContainer).DeleteItemForArea(
						_thumbnailList[thumbnailCount - 1].BmpGuid, DataAreaType);
				}
			}
		}

		/// <summary>
		/// Removes the first entry with the GUID; leaving the loop right after Remove avoids
		/// continuing to enumerate a list that has changed.
		/// </summary>
		private void RemoveThumbnail(Guid thumb)
		{
			foreach (SiCDockBarThumbnailInformation imageInfo in _thumbnailList)
			{
				if (imageInfo.BmpGuid.Equals(thumb))
				{
					_thumbnailList.Remove(imageInfo);
					break;
				}
			}
		}

		private void RemoveThumbnail(SiSThumbnailInfo thumb)
		{
			RemoveThumbnail(new Guid(thumb.m_sGUID));
		}

		/// <summary>
		/// Updates the matching entry and re-sorts; returns false when the GUID cannot be parsed or
		/// is not in the list, so the caller adds it instead.
		/// </summary>
		private bool UpdateThumbnail(SiSThumbnailInfo thumb)
		{
			bool isFound = false;
			Guid id;
			if (Guid.TryParse(thumb.m_sGUID, out id))
			{
				foreach (SiCDockBarThumbnailInformation imageInfo in _thumbnailList)
				{
					if (imageInfo.BmpGuid.Equals(id))
					{
						isFound = true;
						imageInfo.Update(thumb);
						SortThumbnails();
						break;
					}
				}
			}

			return isFound;
		}

		/// <summary>
		/// Refreshes the count snapshot, shows the last thumbnail in sort order or clears the image
		/// when there are none, then updates the visual states.
		/// </summary>
		private void RefreshThumbnailStack()
		{
			_thumbCount = _thumbnailList.Count;
			if (_thumbCount == 0)
			{
				SetThumbImage(null);
			}
			else if (_thumbCount >= 1)
			{
				SiCDockBarThumbnailInformation imageInformation = _thumbnailList[_thumbCount - 1];
				ConfigureThumbnailFrame(imageInformation);
			}
			else
			{
				ResetThumbnailFrame();
			}
			UpdateVisualStates(false);
		}

		private void ConfigureThumbnailFrame(SiCDockBarThumbnailInformation image)
		{
			if (image != null)
			{
				SetThumbImage(image);
			}
		}

		/// <summary>
		/// Stores the thumbnail to show and updates the image with transitions.
		/// </summary>
		internal void SetThumbImage(SiCDockBarThumbnailInformation thumb)
		{
			_imageInformation = thumb;
			UpdateImage(true);
		}

		/// <summary>
		/// With no thumbnail the image is cleared and the NoPennant state is set; with an image the
		/// thumbnail's pennant state is used; a thumbnail without an image leaves everything
		/// unchanged.
		/// </summary>
		private void UpdateImage(bool useTransitions)
		{

			SiEPennantStates newState = SiEPennantStates.Ignore;
			if (_imageInformation == null)
			{
				Brush gradientBrush = Application.Current.TryFindResource("DockImageFieldGradient") as Brush;
				GUIDImageSource = null;
				newState = SiEPennantStates.NoPennant;
			}
			else if (_imageInformation.Image != null)
			{
				GUIDImageSource = _imageInformation.Image.ImageSource;

				newState = _imageInformation.PennantState;
			}
			if (newState != SiEPennantStates.Ignore)
			{
				// The visual state name is the pennant enum value's name, so the template needs a
				// state for each value used.
				VisualStateManager.GoToState(this, newState.ToString(), useTransitions);
			}
		}

		private void ResetThumbnailFrame()
		{
			SetThumbImage(null);
		}

		/// <summary>
		/// Caches the main window on first success; returns false while none exists.
		/// </summary>
		private bool ValidateCommonMainWindow()
		{
			if (_commonMainWindow != null)
				return true;

			_commonMainWindow = (SiCCommonMainWindow) Application.Current.MainWindow;
			if (_commonMainWindow != null)
				return true;

			return false;
		}

		/// <summary>
		/// Walks up the visual tree to the first ScrollViewer; the loop fetches the next parent
		/// before testing, so the direct parent is never checked.
		/// </summary>
		private ScrollViewer GetParentScrollViewer()
		{
			ScrollViewer parentScrollViewer = null;
			DependencyObject parent = VisualTreeHelper.GetParent(this);
			while (parentScrollViewer == null && parent != null)
			{
				parent = VisualTreeHelper.GetParent(parent);

				if (parent is ScrollViewer)
				{
					parentScrollViewer = parent as ScrollViewer;
				}
			}

			return parentScrollViewer;
		}
		#endregion

		/// <summary>
		/// Register options in context bar
		/// </summary>
		private void RegisterContextOptions()
		{
			// Registers the copy and move commands of this tile, the drag source, in the context
			// bar.
			SiCContextBarManager.Instance.RegisterOption(SiEAreaSelectionType.Copy, CopyImageCommand);
			SiCContextBarManager.Instance.RegisterOption(SiEAreaSelectionType.Move, MoveImageCommand);

			// Removing before adding keeps one mouse-up handler per window even when options are
			// registered again.
			foreach (Window window in Application.Current.Windows)
			{
				if (window != null) window.PreviewMouseUp -= Window_PreviewMouseUp;

				if (window != null) window.PreviewMouseUp += Window_PreviewMouseUp;
			}
		}

		private void Model_SelectionRequested(object sender, System.EventArgs e)
		{
			// Routes a model-side request through the same path as a click.
			HandleSelectionRequest();
		}

		/// <summary>
		/// Moves the SelectionRequested subscription from the old model to the new one when the
		/// data context changes.
		/// </summary>
		protected static void DataContextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (e.Property == DataContextProperty)
			{
				SiCAcqAreaImageItemControl control = d as SiCAcqAreaImageItemControl;
				if (control != null)
				{
					SiCAcqAreaImageItemModel oldModel = e.OldValue as SiCAcqAreaImageItemModel;
					SiCAcqAreaImageItemModel newModel = e.NewValue as SiCAcqAreaImageItemModel;

					if (oldModel != null)
					{
						control.UnRegisterModelEvents(oldModel);
					}

					if (newModel != null)
					{
						control.RegisterModelEvents(newModel);
					}
				}
			}
		}

		private void RegisterModelEvents(SiCAcqAreaImageItemModel modelItem)
		{
			if (modelItem != null)
			{
				// Null models are ignored.
				modelItem.SelectionRequested += Model_SelectionRequested;
			}
		}

		private void UnRegisterModelEvents(SiCAcqAreaImageItemModel modelItem)
		{
			if (modelItem != null)
			{
				modelItem.SelectionRequested -= Model_SelectionRequested;
			}
		}

		/// <summary>
		/// Runs on the first mouse-up in any window after tablet copy/move options are shown; work
		/// is deferred through the dispatcher so the context bar can close first, and the handler
		/// then removes itself from all windows.
		/// </summary>
		private void Window_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			// Der Task muss verzögert werden, damit die Context bar sauber nach unten fährt
			this.Dispatcher.BeginInvoke(new Action(() =>
			{
				// Bei TouchUp den DeleteButton wieder für das letzte ausgewählte Bild anzeigen
				// Da im SelectionModel im Union nur das ausgewählte Item angezeigt wird, muss der Button hier manuell eingeblendet werden
				// Bei TouchDown wird zuerst CanDrop aufgerufen und anschließend der MouseUp. Dabei wird der DeleteButton ausgeblendet
				if (_lastSelectedElement != null)
				{
					// Puts back the delete option that the drop removed, if the last selected tile
					// is still selected and deletable.
					if (_lastSelectedElement.DataIsSelected == true && _lastSelectedElement.IsDragableDelete)
					{
						RegisterContextBarOption(_lastSelectedElement);
					}
				}

				// Visuelle Rücksetzungen vornehmen
				if (SiCThemeSettings.CurrentControlStyle == EControlStyle.Tablet)
					ResetDropTargetProperties();

				// The shared drop state is cleared so later copy or move commands and resets have
				// no old target.
				_dropTargetControl = null;
				_dropTargetPreviousImage = null;

				// Unsubscribing here makes the reset run once per RegisterContextOptions call.
				foreach (Window window in Application.Current.Windows)
				{
					if (window != null) window.PreviewMouseUp -= Window_PreviewMouseUp;
				}
			}), DispatcherPriority.Normal, null);
		}
	}
}
