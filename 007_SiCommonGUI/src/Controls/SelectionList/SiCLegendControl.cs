#region ---   Using directive   ---
using VelleVan.Consts;
using SiCommonGUI.Controls.FlowDocument;
using FenraNo.SelectionList;
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Xml;
using FenraNo.Manager;
using VelleVan;
using SiCommonGUI.Helpers;
using NLog;
using SiCommonGUI.Windows;
#endregion

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Basisklasse für das FlowDocument-Legenden-Control.
  /// </summary>
  /// <typeparam name="T">Ed.</typeparam>
  /// <typeparam name="TData">Ed.</typeparam>
  [TemplatePart(Name = "PART_FlowDocumentViewer", Type = typeof(SiCFlowDocumentViewer))]
  public abstract class SiCLegendControl<T, TData> : ItemsControl, SiISelectionList, FenraNo.SelectionList.SiISelectionList<VelleVan.Consts.SiSListItemInfoBase, VelleVan.Consts.SiESelectionListType>
      where T : VelleVan.Consts.SiSListItemInfoBase
  {
    #region fields

    #region dependency properties

    /// <summary>Identifiziert das Abhängigkeitseigenschaft FlowDocumentProperty</summary>
    /// <remarks>ED</remarks>
    public static readonly DependencyProperty DocumentProperty = DependencyProperty.Register("Document", typeof(System.Windows.Documents.FlowDocument), typeof(SiCLegendControl<T, TData>), new FrameworkPropertyMetadata(null));
    #endregion

    #region other fields

    /// <summary>
    /// This is set when the template is applied and stays null until then, so every use checks it
    /// first.
    /// </summary>
    protected SiCFlowDocumentViewer _currentFlowDocumentViewer;

    #endregion

    #endregion

    #region properties

    /// <summary>
    /// Die XmlDocment als Vorlage für den FlowDocumentViewer.
    /// </summary>
    protected XmlDocument XmlDocument
    {
      get;
      private set;
    }

    /// <summary>
    /// Das LegendModel welches alle relevanten Informationen der Legenden-Daten enthält.
    /// </summary>
    protected SiCLegendModel<T> LegendModel
    {
      get;
      private set;
    }

    /// <summary>
    /// Die zuletzt verwendeten Legendendaten zur Anzeige im View (auch nach Modus-Wechsel hier gespeichert).
    /// </summary>
    protected TData CurrentData { get; set; }

    #endregion

    #region ctor

    /// <summary>
    /// .ctor.
    /// </summary>
    public SiCLegendControl()
    {
      // The model is given the subclass's comparer so that it can match info items to selection
      // list items.
      this.LegendModel = this.CreateLegendModel();
    }

    /// <summary>
    /// The model of the legend items; by default one of auto item models.
    /// </summary>
    protected virtual SiCLegendModel<T> CreateLegendModel()
    {
      return new SiCLegendModel<T>(this.CompareInfoAndModel);
    }

    #endregion

    #region methods

    #region abstract members

    /// <summary>
    /// Abstrakte Methode zum Laden des zur Übergabe an den FlowDocumentViewer notwendigen XmlDocuments.
    /// </summary>
    /// <returns>Resource-String.</returns>
    protected abstract string GetXmlResourceString();

    /// <summary>
    /// Abstrakte Methode, die unmittelbar nach dem Laden des XmlDocuments aufgerufen wird. Hier können Sie z.B. Ersetzungen
    /// innerhalb des XmlDocuments vornehmen.
    /// </summary>
    /// <param name="legend">Die anzuzeigenden Legendendaten.</param>
    protected abstract void OnRender(T legend);

    /// <summary>
    /// Competer for Info-Item from <see  cref="VelleVan"/>
    /// </summary>
    /// <param name="info">Ed.</param>
    /// <param name="autoModel">Ed.</param>
    /// <returns>Ed.</returns>
    protected abstract bool CompareInfoAndModel(VelleVan.Consts.SiSListItemInfoBase info, SiCSelectionListItemAutoModel autoModel);

    /// <summary>
    /// Abstrakte Methode die den Default-File-Name des Druckdialoges zurückgibt.
    /// </summary>
    /// <returns>Default-File-Name des Druckdialoges.</returns>
    protected abstract string GetDefaultFilename();

    #endregion

    /// <summary>
    /// Reloads the XML template from an embedded resource of the concrete subclass's assembly each
    /// time, so edits made in OnRender start from a clean copy.
    /// </summary>
    private void LoadTemplate()
    {
        Stream resStream = this.GetType().Assembly.GetManifestResourceStream(this.GetXmlResourceString());
        this.XmlDocument = new XmlDocument();
        // Without a resolver the loader fetches no external entities or DTDs that the template
        // refers to.
        this.XmlDocument.XmlResolver = null;
        this.XmlDocument.Load(resStream);
    }

    /// <summary>
    /// The steps run in a fixed order: load the template, let the subclass edit it, set the print
    /// filename, then build the document. Any exception from them is swallowed and reported only
    /// through the false result.
    /// </summary>
    private bool Render(T legend)
    {
        bool rendered;
        try
        {
            LoadTemplate();
            this.OnRender(legend);
            if (this._currentFlowDocumentViewer != null)
            {
                this._currentFlowDocumentViewer.DefaultFilename = this.GetDefaultFilename();
            }
            // CurrentData, not the legend argument, becomes the binding source, so the subclass is
            // expected to set it in OnRender.
            this.InjectData(this.CurrentData);
            rendered = true;
        }
        catch (Exception)
        {
            rendered = false;
        }

        return rendered;
    }

    /// <summary>
    /// Entfernt den Ignore-String aus einem Text und liefert einen Leerstring zurück wenn es sich um einen Ignore-String handelt.
    /// </summary>
    /// <param name="text">Text.</param>
    /// <returns>Texttext ohne Ignore-String.</returns>
    protected string RemoveIgnoreString(string text)
    {
      // A placeholder ignore string shows as empty text instead of its raw form.
      if (VelleVan.Consts.SiSStringTemplates.IsIgnore(text))
      {
        return string.Empty;
      }

      return text;
    }

    /// <summary>
    /// Liefert den Text für den angegebenen Mahlstatus (lokalisiert).
    /// </summary>
    /// <param name="mode">Mahlstatus.</param>
    /// <returns>Text für den angegebenen Mahlstatus.</returns>
    protected string GetStateText(SiEElementMilledState mode)
    {
      // The resource key is "IDS_" plus the enum member name; for a member named Milled the key is
      // IDS_Milled.
      return SiCLanguageManager.TranslateString(string.Format("{0}{1}", "IDS_", mode), "");
    }

    /// <summary>
    /// Liefert den Text für den angegebenen Qualitätstyp (lokalisiert).
    /// </summary>
    /// <param name="mode">Qualitätstyp.</param>
    /// <returns>Text für den angegebenen Qualitätstyp.</returns>
    protected string GetDetailLevelText(EDetailLevel mode)
    {
      var name = string.Empty;

      // Only Normal, Fine and ExtraFine have texts; any other level is logged as a warning and
      // gives an empty string.
      if (mode.Equals(EDetailLevel.Normal))
      {
        name = SiCLanguageManager.TranslateString("IDS_SidePanel_eTAF_MillQualityNormal", "");
      }
      else if (mode.Equals(EDetailLevel.Fine))
      {
        name = SiCLanguageManager.TranslateString("IDS_SidePanel_eTAF_MillQualityFine", "");
      }
      else if (mode.Equals(EDetailLevel.ExtraFine))
      {
        name = SiCLanguageManager.TranslateString("IDS_SidePanel_eTAF_MillQualityExtraFine", "");
      }
      else
      {
        LogManager.GetCurrentClassLogger().Warn(string.Format("Unhandled enum value {0}", mode));
      }

      return name;
    }

    /// <summary>
    /// Ed.
    /// </summary>
    /// <param name="uTimeStamp">Ed.</param>
    /// <returns>Ed.</returns>
    protected string GetStringDateFormatFromTimeStamp(ulong uTimeStamp)
    {
      DateTime date;
      // The timestamp counts seconds since the Unix epoch. The DateTime built here has Unspecified
      // kind, which ToLocalTime treats as UTC.
      DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, 0);
      start = start.AddSeconds(uTimeStamp);
      date = start.ToLocalTime();

      // The result is a compact local time stamp, for example 1 second maps to 19700101000001 in a
      // UTC time zone.
      return date.ToString("yyyyMMddHHmmss");
    }

    /// <summary>
    /// Liefert den Text für den angegebenen figure eliminated Modus (lokalisiert).
    /// </summary>
    /// <param name="mode">Mahlstatus.</param>
    /// <returns>Text für den angegebenen figure eliminated Modus.</returns>
    protected string GetStackModeTypeText(SiEStackModeType mode)
    {
      // The resource key is "IDS_" plus the enum member name, as in GetStateText.
      return SiCLanguageManager.TranslateString(string.Format("{0}{1}", "IDS_", mode), "");
    }

    /// <summary>
    /// Erstellt anhand des übergebenen BitmapCaches einen ImageBrush. Falls der Cache nicht existiert oder
    /// null ist wird null zurückgegeben.
    /// </summary>
    /// <param name="newBitmapGuid">BitmapCache-Guid.</param>
    /// <returns>ImageBrush für das ggfls. übergebene Bild.</returns>
    protected BitmapSource GetImageBrushFromGuid(string newBitmapGuid)
    {
      // Ignore strings, null and empty GUIDs all yield null without touching the resource manager.
      if (!VelleVan.Consts.SiSStringTemplates.IsIgnore(newBitmapGuid) && !string.IsNullOrEmpty(newBitmapGuid))
      {
        try
        {
          var resourceManager = VelleVan.SiCAPIResourceManager.Instance;
          var bitmapSourceHandle = resourceManager.CloneCoreBitmap(newBitmapGuid);
          // A zero handle means no bitmap was returned for the GUID, so null is returned.
          if (bitmapSourceHandle != IntPtr.Zero)
          {
            // The handle is deleted after the bitmap source is created from it, so the returned
            // image must not depend on the handle staying alive.
            var source = SiCAPIResourceManager.Instance.CreateBitmapSource(bitmapSourceHandle);

            // Dispose HBitmap from external dll
            SiCWin32Helper.DeleteObject(bitmapSourceHandle);

            return source;
          }
        }
        catch (Exception)
        {
        }
      }
      // Any exception while fetching or converting the bitmap is swallowed, and the caller gets
      // null.
      return null;
    }

    /// <summary>
    /// Ed.
    /// </summary>
    /// <returns>Ed.</returns>
    protected bool ValidateLegendData()
    {
      // Both the bound data and the template must be present; after RemoveItem or ClearItems both
      // are reset, so this returns false.
      if (this.CurrentData != null && this.XmlDocument != null)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Methode die die Daten für den FlowDocumentViewer vorbereitet.
    /// </summary>
    /// <param name="dataSource">Quelle der Daten für das XML-Dokument.</param>
    protected void InjectData(object dataSource)
    {
      // The XML is round-tripped through a string so that XamlReader parses the edited template
      // into a new FlowDocument on every render.
      var x = this.XmlDocument.OuterXml;

      using (TextReader tr = new StringReader(x))
      using (XmlReader r = new XmlTextReader(tr))
      {
        this.Document = (System.Windows.Documents.FlowDocument)XamlReader.Load(r);
      }

      // Bindings inside the document resolve against the passed data source.
      this.Document.DataContext = dataSource;

      Dispatcher currentDispatcher = Dispatcher.CurrentDispatcher;

      // Warten bis alle binds fertig aktualisiert wurden
      currentDispatcher.Invoke(DispatcherPriority.DataBind, new DispatcherOperationCallback(delegate
        {
          return null;
        }), null);
      this.OnDataInjected();
    }

    /// <summary>
    /// Ed.
    /// </summary>
    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        // The viewer part is optional; without it the control renders but offers no print handling
        // or default filename.
        this._currentFlowDocumentViewer = this.GetTemplateChild("PART_FlowDocumentViewer") as SiCFlowDocumentViewer;

        if (this._currentFlowDocumentViewer != null)
        {
            // Handlers are attached each time the template is applied; a second application on the
            // same viewer attaches them twice.
            this._currentFlowDocumentViewer.PrintFailed += this.CurrentFlowDocumentViewer_PrintFailed;
            this._currentFlowDocumentViewer.DefaultFilename = this.GetDefaultFilename();
            this._currentFlowDocumentViewer.ItemsInvalidated+=CurrentFlowDocumentViewer_ItemsInvalidated;
        }
    }

    /// <summary>
    /// Ed.
    /// </summary>
    protected virtual void OnDataInjected()
    {
    }

    /// <summary>
    /// Ed.
    /// </summary>
    /// <param name="sender">Ed.</param>
    /// <param name="e">Ed.</param>
    private void CurrentFlowDocumentViewer_PrintFailed(object sender, UnhandledExceptionEventArgs e)
    {
      // A print failure is shown as a translated error box with an OK button only; the exception
      // details are not shown.
      SiSMessageBoxData infoMessage = new SiSMessageBoxData();
      infoMessage.eType = EMessageBoxType.eOk;
      infoMessage.sCaption = SiCLanguageManager.TranslateString("IDS_ERROR", "");
      infoMessage.sText = SiCLanguageManager.TranslateString("IDS_PrintError", "");
      SiCMessageBoxWindow.Show(Application.Current.MainWindow, infoMessage, IntPtr.Zero, false, null);
    }

    void CurrentFlowDocumentViewer_ItemsInvalidated(object sender, EventArgs e)
    {
        // The handler removes itself first, so the auto print fires at most once for each time it
        // is subscribed.
        _currentFlowDocumentViewer.ItemsInvalidated -= CurrentFlowDocumentViewer_ItemsInvalidated;
        // Printing is triggered only when the model asks for auto print and the viewer reports it
        // can print.
        if (this.LegendModel.AutoPrint
            && _currentFlowDocumentViewer.CanPrint)
        {
            _currentFlowDocumentViewer.Print();
        }
    }
    #endregion

    /// <summary>
    /// Standard für legend
    /// </summary>
    public VelleVan.Consts.SiCSelectionListKey GuiElementKey
    {
      get { return this.LegendModel.GuiElementKey; }
      set { this.LegendModel.GuiElementKey = value; }
    }

    bool FenraNo.SelectionList.SiISelectionList<VelleVan.Consts.SiSListItemInfoBase, VelleVan.Consts.SiESelectionListType>.IsEnabled
    {
      set { this.IsEnabled = value; }
    }

    /// <summary>
    /// Ed.
    /// </summary>
    /// <param name="list">Ed.</param>
    public void AddRange(IList list)
    {
      this.LegendModel.AddRange(list);
    }
    /// <summary>
    /// see <see cref="FenraNo.SelectionList.SiISelectionList.AddItem"/>
    /// </summary>
    /// <param name="info">Info-Item.</param>
    public void AddItem(VelleVan.Consts.SiSListItemInfoBase info)
    {
      // Infos of a type other than T become null here and go on to Render and the model as null.
      var model = info as T;
      // The document is rendered before the item is added to the model; a render failure is silent
      // and the item is still added.
      this.Render(model);
      this.LegendModel.AddItem(model);
    }

    /// <summary>
    /// see <see cref="FenraNo.SelectionList.SiISelectionList.UpdateItem"/>
    /// </summary>
    /// <param name="info">Info-Item.</param>
    /// <returns>Ed.</returns>
    public bool UpdateItem(VelleVan.Consts.SiSListItemInfoBase info)
    {
      this.LegendModel.UpdateItem(info as T);
      return true;
    }

    /// <summary>
    /// see <see cref="FenraNo.SelectionList.SiISelectionList.RemoveItem"/>
    /// </summary>
    /// <param name="info">Info-Item.</param>
    /// <returns>Ed.</returns>
    public bool RemoveItem(VelleVan.Consts.SiSListItemInfoBase info)
    {
      this.LegendModel.RemoveItem(info as T);
      // Removing any item clears the shown data, document and template, even if other items remain
      // in the model.
      this.CurrentData = default(TData);
      this.Document = null;
      this.XmlDocument = null;
      return true;
    }

    /// <summary>
    /// see <see cref="FenraNo.SelectionList.SiISelectionList.ClearItems"/>
    /// </summary>
    public void ClearItems()
    {
      this.LegendModel.ClearItems();
      this.CurrentData = default(TData);
      this.Document = null;
      this.XmlDocument = null;
    }

    /// <summary>
    /// Standard für legend
    /// </summary>
    public VelleVan.Consts.SiESelectionListType SelectionListType
    {
      get { return this.LegendModel.SelectionListType; }
      set { this.LegendModel.SelectionListType = value; }
    }

    /// <summary>
    /// Ed.
    /// </summary>
    public bool IsVisible
    {
      get
      {
        return this.LegendModel.IsVisible;
      }

      set
      {
        this.LegendModel.IsVisible = value;
      }
    }

    /// <summary>
    /// Liefert immer true.
    /// </summary>
    /// <returns>Ed.</returns>
    public bool ShowOnCrystalLayer()
    {
      // Legends are always shown on the crystal layer, whatever their state.
      return true;
    }

    /// <summary>
    /// Ed.
    /// </summary>
    public Type ContainerType
    {
      get
      {
        return this.LegendModel.ContainerType;
      }
    }

    /// <summary>
    /// Ed.
    /// </summary>
    /// <returns>Ed.</returns>
    public object GetSelectedItem()
    {
      return this.LegendModel.GetSelectedItem();
    }

    /// <summary>
    /// Die im View anzuzeigenden Daten.
    /// </summary>
    [Browsable(true)]
    [Category("Evvovik")]
    [Description("Gibt zurück oder setzt das in der View anzuzeigende Dokument.")]
    public System.Windows.Documents.FlowDocument Document
    {
      get
      {
        return (System.Windows.Documents.FlowDocument)this.GetValue(DocumentProperty);
      }
      set
      {
        this.SetValue(DocumentProperty, value);
      }
    }
  }
}
