/*
 * Shows a flow document as a scrollable list of page items, one SiCFlowDocumentViewerItem per
 * page, and offers zoom, fit-to-width, edit toggle, save and print commands. When Document
 * changes, the property callback either rebuilds the page items at once or, while pagination is
 * still running, waits for the paginator's PaginationCompleted event and then rebuilds them
 * through the Dispatcher. InvalidateItems keeps the item count equal to the page count and then
 * raises ItemsInvalidated. Command bindings are added on Loaded and cleared on Unloaded, and a
 * SiCScrollViewHelper is attached to the template's scroll viewer and presenter in OnApplyTemplate
 * or Loaded and detached on Unloaded. Saving writes XPS directly, while PDF export only sends a
 * message built from data passed in earlier through SetDocumentData.
 */
namespace SiCommonGUI.Controls.FlowDocument
{
	using System;
	using System.IO;
	using System.IO.Packaging;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using System.Windows.Input;
	using System.Windows.Threading;
	using System.Windows.Xps.Packaging;
	using System.Windows.Xps.Serialization;

	using Microsoft.Win32;

	using VelleVan.Consts;

	/// <summary>
	/// SiCFlowDocumentViewer : ItemsControl, das FlowDocumente ausgibt.
	/// </summary>
	[TemplatePart(Name = PART_SCROLLCONTENT, Type = typeof(ScrollViewer))]
	[TemplatePart(Name = PART_VIEWPORTCONTENT, Type = typeof(ItemsPresenter))]
	public class SiCFlowDocumentViewer : ItemsControl
	{
		/// <summary>
		/// Template part names the control template must use for its ScrollViewer and
		/// ItemsPresenter; a missing part does not raise an error but leaves the looked-up value
		/// null, because GetTemplateChild results are cast with as.
		/// </summary>
		private const string PART_SCROLLCONTENT = "PART_ScrollContent";
		private const string PART_VIEWPORTCONTENT = "PART_ViewPortContent";

		#region Dependency properties

		/// <summary>
		/// Backing store for Zoomfactor
		/// </summary>
		public static readonly DependencyProperty ZoomfactorProperty = DependencyProperty.Register("Zoomfactor", typeof(double), typeof(SiCFlowDocumentViewer), new FrameworkPropertyMetadata(1.0));

		/// <summary>
		/// Backing store for MaxZoomfactorProperty
		/// </summary>
		public static readonly DependencyProperty MaxZoomfactorProperty = DependencyProperty.Register("MaxZoomfactor", typeof(double), typeof(SiCFlowDocumentViewer), new FrameworkPropertyMetadata(10.0));

		/// <summary>
		/// Backing store for MinZoomfactorProperty
		/// </summary>
		public static readonly DependencyProperty MinZoomfactorProperty = DependencyProperty.Register("MinZoomfactor", typeof(double), typeof(SiCFlowDocumentViewer), new FrameworkPropertyMetadata(0.1));

		/// <summary>
		/// Backing store for DocumentProperty
		/// </summary>
		public static readonly DependencyProperty DocumentProperty = DependencyProperty.Register("Document", typeof(FlowDocument), typeof(SiCFlowDocumentViewer), new FrameworkPropertyMetadata(null, DocumentPropertyChanged));

		/// <summary>
		/// Backing store for EditInputProperty
		/// </summary>
		public static readonly DependencyProperty EditInputProperty = DependencyProperty.Register("EditInput", typeof(string), typeof(SiCFlowDocumentViewer), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		/// <summary>
		/// Backing store for IsEditableProperty
		/// </summary>
		public static readonly DependencyProperty IsEditableProperty = DependencyProperty.Register("IsEditable", typeof(bool), typeof(SiCFlowDocumentViewer), new FrameworkPropertyMetadata(false));

		/// <summary>
		/// Backing store for EditInputVisibilityProperty
		/// </summary>
		public static readonly DependencyProperty EditInputVisibilityProperty = DependencyProperty.Register("EditInputVisibility", typeof(Visibility), typeof(SiCFlowDocumentViewer), new FrameworkPropertyMetadata(Visibility.Collapsed));

		/// <summary>
		/// Backing store for DefaultFilenameProperty
		/// </summary>
		public static readonly DependencyProperty DefaultFilenameProperty = DependencyProperty.Register("DefaultFilename", typeof(string), typeof(SiCFlowDocumentViewer), new FrameworkPropertyMetadata(string.Empty));
		#endregion

		#region property members

		/// <summary>
		/// überprüft, ob drucken geht
		/// </summary>
		public bool CanPrint
		{
			// True only when at least one item exists and the first one is a page item, because
			// Print delegates to Items[0]; an empty list or a first item of another type gives
			// false.
			get
			{
				var result = false;
				if (Items != null && Items.Count > 0)
				{
					if (Items[0] is SiCFlowDocumentViewerItem)
					{
						result = true;
					}
				}

				return result;
			}
		}

		#endregion

		#region Routed commands

		/// <summary>
		/// SaveCommand
		/// </summary>
		public static RoutedCommand SaveCommand { get; private set; }

		/// <summary>
		/// EditCommand
		/// </summary>
		public static RoutedCommand EditCommand { get; private set; }

		/// <summary>
		/// PrintCommand
		/// </summary>
		public static RoutedCommand PrintCommand { get; private set; }

		/// <summary>
		/// FitToWidthCommand
		/// </summary>
		public static RoutedCommand FitToWidthCommand { get; private set; }

		#endregion

		/// <summary>
		/// Scroll viewer taken from the template; DocumentPropertyChanged uses it to reset the
		/// scroll position, and it stays null until OnApplyTemplate has run.
		/// </summary>
		private ScrollViewer _scrollContent;
		/// <summary>
		/// Job data for the PDF legend; it is set only through SetDocumentData and is read only in
		/// the PDF branch of OnSaveCommandExecute, which needs it non-null with at least one job
		/// group.
		/// </summary>
		private SiCommonGUI.Controls.SelectionList.Stack.Data CurrentData;
		/// <summary>
		/// Scroll helper bound to the template parts; it is recreated on template apply or Loaded
		/// and detached and nulled on Unloaded, so every use checks it for null first.
		/// </summary>
		private SiCScrollViewHelper _scrollViewHelper;

		#region events

		/// <summary>
		/// Printfailed event
		/// </summary>
		public event UnhandledExceptionEventHandler PrintFailed;

		/// <summary>
		/// ItemsInvalidated event
		/// </summary>
		public event EventHandler ItemsInvalidated;

		#endregion

		#region properties

		/// <summary>
		/// Property Zoomfactor
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt zurück oder setzt den aktuellen Zoomfactor mit dem das Dokument angezeigt wird.")]
		public double Zoomfactor
		{
			// Defaults to 1.0. The zoom command handlers keep it between MinZoomfactor (default
			// 0.1) and MaxZoomfactor (default 10.0) by clamping, but a value set directly through
			// this setter is not clamped.
			get { return (double)GetValue(ZoomfactorProperty); }
			set { SetValue(ZoomfactorProperty, value); }
		}

		/// <summary>
		/// Property MaxZoomfactor
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt zurück oder setzt den maximalen Zoomfactor mit dem das Dokument angezeigt werden soll.")]
		public double MaxZoomfactor
		{
			get { return (double)GetValue(MaxZoomfactorProperty); }
			set { SetValue(MaxZoomfactorProperty, value); }
		}

		/// <summary>
		/// Property MinZoomfactor
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt zurück oder setzt den minimalen Zoomfactor mit dem das Dokument angezeigt werden soll.")]
		public double MinZoomfactor
		{
			get { return (double)GetValue(MinZoomfactorProperty); }
			set { SetValue(MinZoomfactorProperty, value); }
		}

		/// <summary>
		/// Property Document
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt zurück oder setzt ein änderbares FlowDocument, dass in diesem Control entsprechend visuell seitenweise präsentiert wird.")]
		public FlowDocument Document
		{
			get { return (FlowDocument)GetValue(DocumentProperty); }
			set { SetValue(DocumentProperty, value); }
		}

		/// <summary>
		/// Runs on every Document change: it may reset the scroll position, moves the
		/// PaginationCompleted subscription from the old paginator to the new one, and syncs the
		/// page items when the page count is already known.
		/// </summary>
		private static void DocumentPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var ctrl = sender as SiCFlowDocumentViewer;
			if (ctrl != null)
			{
				// With more than one item, the view jumps back to the top when the offset lies
				// beyond the first page's scaled height. Example: page height 1000, zoom 1.0 and
				// offset 500 give 1000 < 1500, so it scrolls to the top; at offset 0 the test is
				// 1000 < 1000 and the position stays.
				if (ctrl._scrollContent != null && ctrl.Items != null && ctrl.Items.Count > 1)
				{
					if (ctrl.Items[0] is SiCFlowDocumentViewerItem)
					{
						var firstitem = ctrl.Items[0] as SiCFlowDocumentViewerItem;
						if (firstitem.ActualHeight * ctrl.Zoomfactor < ctrl._scrollContent.VerticalOffset + firstitem.ActualHeight)
						{
							ctrl._scrollContent.ScrollToTop();
						}
					}
				}
				// Unsubscribe from the replaced document's paginator first, so that it no longer
				// calls back into this control.
				if (args.OldValue is IDocumentPaginatorSource)
				{
					IDocumentPaginatorSource source = args.OldValue as IDocumentPaginatorSource;
					if (source.DocumentPaginator is DynamicDocumentPaginator)
					{
						DynamicDocumentPaginator dynamicPaginator = source.DocumentPaginator as DynamicDocumentPaginator;
						dynamicPaginator.PaginationCompleted -= new System.EventHandler(ctrl.CurrentDocumentPaginator_PaginationCompleted);
					}
				}

				if (args.NewValue is IDocumentPaginatorSource)
				{
					IDocumentPaginatorSource source = args.NewValue as IDocumentPaginatorSource;
					if (source.DocumentPaginator is DynamicDocumentPaginator)
					{
						DynamicDocumentPaginator dynamicPaginator = source.DocumentPaginator as DynamicDocumentPaginator;
						// While pagination is still running the page count is not final; the items
						// are rebuilt later from PaginationCompleted, and the return skips the
						// immediate rebuild.
						if (!source.DocumentPaginator.IsPageCountValid)
						{
							dynamicPaginator.PaginationCompleted += new System.EventHandler(ctrl.CurrentDocumentPaginator_PaginationCompleted);
							return;
						}
						// The page count is already valid here, so the page items are synced at
						// once.
						ctrl.InvalidateItems(dynamicPaginator.PageCount);
					}
				}
			}
		}

		/// <summary>
		/// Property EditInput
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt zurück oder setzt den Text, der durch editieren gesetzt werden soll.")]
		public string EditInput
		{
			get { return (string)GetValue(EditInputProperty); }
			set { SetValue(EditInputProperty, value); }
		}

		/// <summary>
		/// Property IsEditable
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt zurück oder setzt einen Wert der angibt, ob der Inhalt des Dokumentes mit Hilfe eines Zusatzfensters editiert werden kann oder nicht.")]
		public bool IsEditable
		{
			get { return (bool)GetValue(IsEditableProperty); }
			set { SetValue(IsEditableProperty, value); }
		}

		/// <summary>
		/// Property EditInputVisibility
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt zurück oder setzt (privat) die Sichtbarkeit des Eingabefensters.")]
		public Visibility EditInputVisibility
		{
			get { return (Visibility)GetValue(EditInputVisibilityProperty); }
			set { SetValue(EditInputVisibilityProperty, value); }
		}

		/// <summary>
		/// Property DefaultFilename
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt zurück oder setzt einen Defaultnamen für das Speichern des Dokuments.")]
		public string DefaultFilename
		{
			get { return (string)GetValue(DefaultFilenameProperty); }
			set { SetValue(DefaultFilenameProperty, value); }
		}
		#endregion
		#region constructor
		/// <summary>
		/// Makes the control use the style keyed by its own type and creates the four routed
		/// commands once, shared by all instances; the handlers are bound per instance on Loaded.
		/// </summary>
		static SiCFlowDocumentViewer()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCFlowDocumentViewer), new FrameworkPropertyMetadata(typeof(SiCFlowDocumentViewer)));

			InitializeCommands();
		}

		private static void InitializeCommands()
		{
			SaveCommand = new RoutedCommand("SaveCommand", typeof(SiCFlowDocumentViewer));
			EditCommand = new RoutedCommand("EditCommand", typeof(SiCFlowDocumentViewer));
			PrintCommand = new RoutedCommand("PrintCommand", typeof(SiCFlowDocumentViewer));
			FitToWidthCommand = new RoutedCommand("FitToWidthCommand", typeof(SiCFlowDocumentViewer));
		}

		/// <summary>
		/// konstruktor
		/// </summary>
		public SiCFlowDocumentViewer()
		{
			// Command bindings and the scroll helper follow the Loaded/Unloaded lifecycle, so a
			// control that is removed and re-added to the tree binds itself again.
			Loaded += new RoutedEventHandler(SiCFlowDocumentViewer_Loaded);
			Unloaded += new RoutedEventHandler(SiCFlowDocumentViewer_Unloaded);
		}

		#endregion

		/// <summary>
		/// Points every existing page item at the current Document; every item must be a
		/// SiCFlowDocumentViewerItem, because the foreach casts each one to that type.
		/// </summary>
		private void InvalidateItemsDataContext()
		{
			if (this.Items != null)
			{
				foreach (SiCFlowDocumentViewerItem item in this.Items)
				{
					item.Document = this.Document;
				}
			}
		}

		/// <summary>
		/// Makes the item list match pagecount: existing items get the current document first, then
		/// missing pages are appended or surplus pages are removed, and listeners are told
		/// afterwards.
		/// </summary>
		private void InvalidateItems(int pagecount)
		{
			this.InvalidateItemsDataContext();
			if ((this.Items != null) && pagecount > this.Items.Count)
			{
				// Page numbers are zero-based and continue from the current count; with 3 items
				// and pagecount 5, pages 3 and 4 are added.
				for (int i = this.Items.Count; i < pagecount; i++)
				{
					SiCFlowDocumentViewerItem newItem = new SiCFlowDocumentViewerItem
					{
						PageNumber = i,
						Document = this.Document
					};

					this.Items.Add(newItem);
				}
			}
			else if ((this.Items != null) && pagecount < this.Items.Count)
			{
				// Removes items from the end so the indices still to be visited stay valid; with 5
				// items and pagecount 2, indices 4, 3 and 2 are removed.
				for (int i = this.Items.Count - 1; i >= 0; i--)
				{
					if (i >= pagecount)
					{
						this.Items.RemoveAt(i);
					}
				}
			}

			// The scroll helper is refreshed after the item count has changed and before
			// ItemsInvalidated listeners run.
			if (_scrollViewHelper != null)
			{
				_scrollViewHelper.UpdateMouseCoords();
			}

			RaiseItemsInvalidated();
		}

		private void RaiseItemsInvalidated()
		{
			if (ItemsInvalidated != null)
			{
				ItemsInvalidated(this, System.EventArgs.Empty);
			}
		}

		/// <summary>
		/// Wraps the exception with IsTerminating set to false; nothing is raised when no handler
		/// is attached.
		/// </summary>
		private void RaisePrintFailedEvent(Exception currentException)
		{
			if (PrintFailed != null)
			{
				PrintFailed(this, new UnhandledExceptionEventArgs(currentException, false));
			}
		}

		/// <summary>
		/// CanExecute starts out false, so the command is enabled only while the zoom differs from
		/// exactly 1.0.
		/// </summary>
		void OnFitToWidthCommandCanExecuted(object sender, CanExecuteRoutedEventArgs args)
		{
			if (!Zoomfactor.Equals(1.0))
			{
				args.CanExecute = true;
			}
		}

		/// <summary>
		/// Fitting to width here means resetting the zoom to 1.0.
		/// </summary>
		void OnFitToWidthCommandExecute(object sender, ExecutedRoutedEventArgs args)
		{
			Zoomfactor = 1.0;
		}

		/// <summary>
		/// Enabled up to and including MaxZoomfactor; at the maximum the execute handler clamps, so
		/// the value stays at the maximum.
		/// </summary>
		void OnIncreaseZoomCommandCanExecuted(object sender, CanExecuteRoutedEventArgs args)
		{
			if (Zoomfactor <= MaxZoomfactor)
			{
				args.CanExecute = true;
			}
		}

		/// <summary>
		/// Divides by 1.5 and clamps at MinZoomfactor. For example, 1.0 becomes about 0.667, and
		/// 0.12 would give 0.08, which is raised to 0.1 with the default minimum. The scroll helper
		/// is updated before the new zoom is applied.
		/// </summary>
		void OnDecreaseZoomCommandExecute(object sender, ExecutedRoutedEventArgs args)
		{
			double newZoom = Zoomfactor / 1.5;
			if (newZoom < MinZoomfactor)
			{
				newZoom = MinZoomfactor;
			}

			if (_scrollViewHelper != null)
			{
				_scrollViewHelper.UpdateMouseCoords();
			}

			Zoomfactor = newZoom;
		}

		/// <summary>
		/// Enabled only while the zoom is strictly above the minimum, so the command is disabled
		/// once the minimum is reached.
		/// </summary>
		void OnDecreaseZoomCommandCanExecuted(object sender, CanExecuteRoutedEventArgs args)
		{
			if (Zoomfactor > MinZoomfactor)
			{
				args.CanExecute = true;
			}
		}

		/// <summary>
		/// Multiplies by 1.5 and clamps at MaxZoomfactor. For example, 1.0 becomes 1.5, and 9.0
		/// would give 13.5, which is cut to 10.0 with the default maximum.
		/// </summary>
		void OnIncreaseZoomCommandExecute(object sender, ExecutedRoutedEventArgs args)
		{
			double newZoom = Zoomfactor * 1.5;
			if (newZoom > MaxZoomfactor)
			{
				newZoom = MaxZoomfactor;
			}

			if (_scrollViewHelper != null)
			{
				_scrollViewHelper.UpdateMouseCoords();
			}

			Zoomfactor = newZoom;
		}

		/// <summary>
		/// Saving is enabled only when at least one page item exists.
		/// </summary>
		void OnSaveCommandCanExecuted(object sender, CanExecuteRoutedEventArgs args)
		{
			if (Items != null && Items.Count > 0)
			{
				args.CanExecute = true;
			}
		}

		/// <summary>
		/// Asks for a target file, offering XPS and PDF with DefaultFilename prefilled; if the
		/// dialog is cancelled, nothing happens.
		/// </summary>
		void OnSaveCommandExecute(object sender, ExecutedRoutedEventArgs args)
		{
			var dlg = new SaveFileDialog();
			dlg.DefaultExt = ".xps";
			dlg.Filter = "XPS (*.xps)|*.xps|PDF (*.pdf)|*.pdf";
			dlg.FileName = DefaultFilename;

			bool? result = dlg.ShowDialog();

			if (result == true)
			{
				// The branch is chosen by the extension text, ignoring case.
				string ext = System.IO.Path.GetExtension(dlg.FileName);
				if (string.Equals(ext, ".xps", StringComparison.OrdinalIgnoreCase))
				{
					// XPS path: the file stream, package and XpsDocument are opened in that order
					// and closed in reverse order after serialization. Document must be set,
					// because it is cast to IDocumentPaginatorSource.
					Stream stream = new FileStream(dlg.FileName, FileMode.Create);
					Package package = Package.Open(stream, FileMode.Create);
					XpsDocument doc = new XpsDocument(package, System.IO.Packaging.CompressionOption.Normal);
					var paginator = ((IDocumentPaginatorSource)this.Document).DocumentPaginator;
					// Forces complete pagination before serialization so that every page is known
					// to the paginator.
					paginator.ComputePageCount();
					var xpsPolicy = new XpsPackagingPolicy(doc);
					// SaveAsXaml writes every page the paginator produces into the XPS package.
					XpsSerializationManager rsm = new XpsSerializationManager(xpsPolicy, false);
					rsm.SaveAsXaml(((IDocumentPaginatorSource)this.Document).DocumentPaginator);
					doc.Close();
					package.Close();
					stream.Close();
				}
				else if (string.Equals(ext, ".pdf", StringComparison.OrdinalIgnoreCase))
				{
					// PDF path: no file is written here. A legend with translated labels, the
					// chosen file name and job data is sent as a selection-list message targeting
					// PDF stack export.
					var slegendinfo = new SiSStackLegendInfo();
					slegendinfo.m_sFileName = dlg.FileName;
		            slegendinfo.m_sLegendHeaderTitle = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendHeaderTitle", string.Empty);
		            slegendinfo.m_sLegendLabelBlankId = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendLabelBlankId", string.Empty);
					slegendinfo.m_sLegendLabelDate = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendLabelDate", string.Empty);
					slegendinfo.m_sLegendLabelBlankSize = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendLabelBlankSize", string.Empty);
					slegendinfo.m_sLegendLabelLotNumber = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendLabelLotNumber", string.Empty);
					slegendinfo.m_sLegendLabelEnlargement = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendLabelEnlargement", string.Empty);
					slegendinfo.m_sLegendLabelManufacturer = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendLabelManufacturer", string.Empty);
					slegendinfo.m_sLegendLabelMaterialName = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendLabelMaterialName", string.Empty);
					slegendinfo.m_sLegendLabelMaterialClass = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendLabelMaterialClass", string.Empty);
					slegendinfo.m_sLegendLabelMaterialColor = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendLabelMaterialColor", string.Empty);
					slegendinfo.m_sLegendLabelProductionMethod = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendLabelProductionMethod", string.Empty);
					slegendinfo.m_sLegendLabelJobName = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendLabelJobName", string.Empty);
					slegendinfo.m_sLegendLabelDateMachined = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendLabelDateMachined", string.Empty);
					slegendinfo.m_sLegendLabelStatus = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendLabelStatus", string.Empty);
					slegendinfo.m_sLegendLabelItems = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendLabelItems", string.Empty);
					slegendinfo.m_sLegendID = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendID", string.Empty);
					slegendinfo.m_sLegendDentist = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendDentist", string.Empty);
					slegendinfo.m_sLegendPatient = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendPatient", string.Empty);
					slegendinfo.m_sLegendTechnician = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendTechnician", string.Empty);
					slegendinfo.m_sLegendRestorationType = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendRestorationType", string.Empty);
					slegendinfo.m_sLegendToothNumber = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendToothNumber", string.Empty);
					slegendinfo.m_sLegendProductionQuality = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LegendProductionQuality", string.Empty);
					// Requires SetDocumentData to have supplied data with at least one job group;
					// the status is taken from the first job group's header.
					slegendinfo.m_sLOTNumber = CurrentData.LotNumber;
					slegendinfo.m_sProductionMethod = CurrentData.ProductionMethod;
					slegendinfo.m_sProductionStatus = CurrentData.JobGroups[0].JobHeader.Status;
					SiSMessageWFASelectionListData msg = new SiSMessageWFASelectionListData();
					msg.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.SIC_LIST_TARGET_PDF_EXPORT_STACK);
					msg.selectionClickType = VelleVan.Consts.SiESelectionClickType.SIC_SEL_ITEMCLICK;
					msg.m_StackLegendInfo = slegendinfo;
					SelectionList.SiCSelectionListManager.Instance.Send(msg);
				}
				else
				{
					// Any other extension the user types ends the command with an
					// ArgumentException.
					throw new System.ArgumentException("unknown file format", "ext");
				}
			}
		}

		/// <summary>
		/// Mirrors CanPrint, so printing is enabled only when the first item is a page item.
		/// </summary>
		void OnPrintCommandCanExecuted(object sender, CanExecuteRoutedEventArgs args)
		{
			args.CanExecute = this.CanPrint;
		}

		void OnPrintCommandExecute(object sender, ExecutedRoutedEventArgs args)
		{
			this.Print();
		}

		/// <summary>
		/// Stores the data used only by the PDF export; it must be called before saving as PDF.
		/// </summary>
		public void SetDocumentData(SelectionList.Stack.Data currentdata)
		{
			this.CurrentData = currentdata;
		}

		/// <summary>
		/// Editing is offered once at least one page item exists.
		/// </summary>
		void OnEditCommandCanExecuted(object sender, CanExecuteRoutedEventArgs args)
		{
			if (this.Items != null && this.Items.Count > 0)
			{
				args.CanExecute = true;
			}
		}

		/// <summary>
		/// Toggles the edit input between Visible and Collapsed; SetCurrentValue keeps any binding
		/// on EditInputVisibility in place instead of replacing it with a local value.
		/// </summary>
		void OnEditCommandExecute(object sender, ExecutedRoutedEventArgs args)
		{
			if (EditInputVisibility == Visibility.Visible)
			{
				this.SetCurrentValue(EditInputVisibilityProperty, Visibility.Collapsed);
			}
			else
			{
				this.SetCurrentValue(EditInputVisibilityProperty, Visibility.Visible);
			}
		}

		/// <summary>
		/// Ausdrucken des Dokumentes.
		/// </summary>
		public void Print()
		{
			// The first page item prints the document. Any exception, including one from an empty
			// item list or from a first item of another type, is caught and passed to PrintFailed
			// instead of propagating.
			try
			{
				SiCFlowDocumentViewerItem item = Items[0] as SiCFlowDocumentViewerItem;
				item.Print();
			}
			catch (Exception exc)
			{
				this.RaisePrintFailedEvent(exc);
			}
		}

		/// <summary>
		///  OnApplyTemplate
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// Any previous helper is detached before a new one is bound to the new template parts,
			// so it never stays hooked to an old template.
			_scrollContent = this.GetTemplateChild(PART_SCROLLCONTENT) as ScrollViewer;
			var scrollContent = GetTemplateChild(PART_VIEWPORTCONTENT) as FrameworkElement;

			if (_scrollViewHelper != null)
			{
				_scrollViewHelper.Detach();
				_scrollViewHelper = null;
			}

			_scrollViewHelper = new SiCScrollViewHelper();
			_scrollViewHelper.Attach(this, _scrollContent, scrollContent);
		}

		private void SiCFlowDocumentViewer_Loaded(object sender, RoutedEventArgs e)
		{
			// Bindings are added on every Loaded; Unloaded clears them, which keeps them from
			// piling up when the control is reloaded.
			CommandBindings.Add(new CommandBinding(NavigationCommands.IncreaseZoom, OnIncreaseZoomCommandExecute, OnIncreaseZoomCommandCanExecuted));
			CommandBindings.Add(new CommandBinding(NavigationCommands.DecreaseZoom, OnDecreaseZoomCommandExecute, OnDecreaseZoomCommandCanExecuted));
			CommandBindings.Add(new CommandBinding(EditCommand, OnEditCommandExecute, OnEditCommandCanExecuted));
			CommandBindings.Add(new CommandBinding(PrintCommand, OnPrintCommandExecute, OnPrintCommandCanExecuted));
			CommandBindings.Add(new CommandBinding(SaveCommand, OnSaveCommandExecute, OnSaveCommandCanExecuted));
			CommandBindings.Add(new CommandBinding(FitToWidthCommand, OnFitToWidthCommandExecute, OnFitToWidthCommandCanExecuted));

			// After Unloaded has detached the helper, a reload with the template still applied
			// rebuilds it here, since OnApplyTemplate does not run again in that case.
			if (_scrollViewHelper == null && _scrollContent != null)
			{
				var scrollContent = GetTemplateChild(PART_VIEWPORTCONTENT) as FrameworkElement;
				_scrollViewHelper = new SiCScrollViewHelper();
				_scrollViewHelper.Attach(this, _scrollContent, scrollContent);
			}
		}

		private void SiCFlowDocumentViewer_Unloaded(object sender, RoutedEventArgs e)
		{
			if (_scrollViewHelper != null)
			{
				_scrollViewHelper.Detach();
				_scrollViewHelper = null;
			}

			// Clear removes every command binding on the control, including any that were added
			// from outside.
			CommandBindings.Clear();
		}

		/// <summary>
		/// Reads the page count from the current Document rather than from the sender, captures it
		/// before posting, and queues the rebuild at Loaded priority.
		/// </summary>
		private void CurrentDocumentPaginator_PaginationCompleted(object sender, System.EventArgs e)
		{
			IDocumentPaginatorSource docsource = this.Document;

			if (docsource != null)
			{
				if (docsource.DocumentPaginator is DynamicDocumentPaginator)
				{
					int currentPageCount = docsource.DocumentPaginator.PageCount;

					// da dieser Event ausserhalb des UI Threads geworfen wird, die DocumentViewer
					// aber im the UI Thread angelegt werden, müssen wir das über den Dispatcher machen.
					this.Dispatcher.BeginInvoke(
							new System.Action(() =>
							{
								this.InvalidateItems(currentPageCount);
							}),
							DispatcherPriority.Loaded,
							new object[] { });
				}
			}
		}
	}
}
