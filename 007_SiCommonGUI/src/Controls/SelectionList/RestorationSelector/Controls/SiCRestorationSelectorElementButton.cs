using VelleVan.Consts;
using SiCommonGUI.Controller;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Controller;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Model;
using SiCommonGUI.Controls.StepMenu;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;
using FenraNo;
using FenraNo.Animations;
using FenraNo.CustomControls;
using FenraNo.Position;
using FenraNo.SelectionList;
using FenraNo.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Controls
{
  public class SiCRestorationSelectorElementButton : SiCToggleButton, INotifyPropertyChanged
  {
    /// <summary>
    /// The theme is read once in the constructor, so later theme changes do not reach this field.
    /// In OnChecked only the non-FaceLift style sets SelectionState to true for a MasterBridge
    /// context.
    /// </summary>
    private bool _isFaceLift = true;

    /// <summary>
    /// The window is kept so that UnloadedHandler detaches SizeChanged from the same window it was
    /// attached to.
    /// </summary>
    private Window _parentWindow;

    /// <summary>
    /// Assigned at most once, by SetDependencyKeys. Its events are attached and detached in Loaded,
    /// Unloaded and IsVisibleChanged.
    /// </summary>
    private SiCUserNotificationHelper userNotificationHelper;

    /// <summary>
    /// True from Unloaded until the next Loaded.
    /// </summary>
    public bool IsUnloaded { get; private set; }

    #region DP VisualisationProperty

    /// <summary>
    /// Property für die Visualisation
    /// </summary>
    public static readonly DependencyProperty VisualisationProperty = DependencyProperty.Register("Visualisation", typeof(VisualisationStates), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(VisualisationStates.Restoration));

    /// <summary>
    /// Visualisation
    /// </summary>
    public VisualisationStates Visualisation
    {
      get { return (VisualisationStates)GetValue(VisualisationProperty); }
      set { SetValue(VisualisationProperty, value); }
    }

    #endregion

    #region DP Mill-Progress

    public static readonly DependencyProperty MillProgressProperty = DependencyProperty.Register("MillProgress", typeof(double), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(MillProgressPropertyChanged, MillProgressCoerceValue));

    [Browsable(true)]
    [Category("Evvovik")]
    [Description("MillProgress")]
    public double MillProgress
    {
      get { return (double)GetValue(MillProgressProperty); }
      set { SetValue(MillProgressProperty, value); }
    }

    /// <summary>
    /// Any value above zero turns MillProgressActive on; zero or a negative value turns it off. For
    /// example, 0.35 gives true and 0 gives false. SetCurrentValue leaves any binding on
    /// MillProgressActive in place.
    /// </summary>
    private static void MillProgressPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      SiCRestorationSelectorElementButton theMainListItem = sender as SiCRestorationSelectorElementButton;
      if (theMainListItem != null)
        if ((args.NewValue != null))
        {
          Double aProgress = (double)args.NewValue;
          if (aProgress > 0)
          {
            theMainListItem.SetCurrentValue(MillProgressActiveProperty, true);
          }
          else
          {
            theMainListItem.SetCurrentValue(MillProgressActiveProperty, false);
          }
        }
    }

    /// <summary>
    /// The value passes through unchanged; downstream, only whether it is above zero matters.
    /// </summary>
    private static object MillProgressCoerceValue(DependencyObject sender, object baseValue)
    {
      return baseValue;
    }


    public static readonly DependencyProperty MillProgressActiveProperty = DependencyProperty.Register("MillProgressActive", typeof(bool), typeof(SiCRestorationSelectorElementButton),
      new FrameworkPropertyMetadata(false, MillProgressActivePropertyChanged));

    [Browsable(true)]
    [Category("Evvovik")]
    [Description("ist die MillProgressanzeige aktiv")]
    public bool MillProgressActive
    {
      get { return (bool)GetValue(MillProgressActiveProperty); }
      set { SetValue(MillProgressActiveProperty, value); }
    }

    /// <summary>
    /// The value is forwarded only while a helper exists. SetDependencyKeys does not copy the
    /// current value into a helper it attaches later.
    /// </summary>
    private static void MillProgressActivePropertyChanged(DependencyObject sender,
      DependencyPropertyChangedEventArgs args)
    {
      SiCRestorationSelectorElementButton tmpItem =
        sender as SiCRestorationSelectorElementButton;
      if (tmpItem != null)
        if (tmpItem.userNotificationHelper != null)
        {
          tmpItem.userNotificationHelper.IsMillProgressModeActive = (bool)args.NewValue;
        }
    }

    #endregion

    #region DP Notification 
    /// <summary>
    /// Property für die Notification
    /// </summary>
    public static readonly DependencyProperty NotificationProperty = DependencyProperty.Register("Notification", typeof(NotificationStates), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(NotificationStates.None));

    [Browsable(true)]
    [Category("Evvovik")]
    [Description("Notification")]
    public NotificationStates Notification
    {
      get { return (NotificationStates)GetValue(NotificationProperty); }
      set { SetValue(NotificationProperty, value); }
    }
    #endregion

    #region DP ExpandOnSelection 

    /// <summary>
    /// Property für die ExpandOnSelection
    /// </summary>
    public static readonly DependencyProperty ExpandOnSelectionProperty = DependencyProperty.Register("ExpandOnSelection", typeof(bool), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(false));

    [Browsable(true)]
    [Category("Evvovik")]
    [Description("ExpandOnSelection")]
    public bool ExpandOnSelection
    {
      get { return (bool)GetValue(ExpandOnSelectionProperty); }
      set { SetValue(ExpandOnSelectionProperty, value); }
    }
    #endregion

    #region DP CanHaveSubItems

    /// <summary>
    /// Property für die Eigenschaft, ob für dieses Element Untereinträge zulässig sind.
    /// </summary>
    public static readonly DependencyProperty CanHaveSubItemsProperty = DependencyProperty.Register("CanHaveSubItems", typeof(bool), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(false));

    /// <summary>
    /// Gibt an, ob es sich bei diesem Element um ein Parent-Element handelt, welches Child-Elemente beinhalten kann.
    /// </summary>
    [Browsable(true)]
    [Category("Evvovik")]
    [Description("Gibt an, ob es sich bei diesem Element um ein Parent-Element handelt, welches Child-Elemente beinhalten kann.")]
    public bool CanHaveSubItems
    {
      get { return (bool)GetValue(CanHaveSubItemsProperty); }
      set { SetValue(CanHaveSubItemsProperty, value); }
    }
    #endregion

    #region DP SelectionState

    /// <summary>
    /// Three states: true is selected, false is unselected, and null is indeterminate for a plain
    /// element.
    /// </summary>
    public static readonly DependencyProperty SelectionStateProperty = DependencyProperty.Register("SelectionState", typeof(bool?), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(false));

    public bool? SelectionState
    {
      get { return GetValue(SelectionStateProperty) as bool?; }
      set { SetValue(SelectionStateProperty, value); }
    }

    #endregion

    #region DP SelectionLevel 

    /// <summary>
    /// Property for binding single SelectionItem state
    /// </summary>
    public static readonly DependencyProperty SelectionLevelProperty = DependencyProperty.Register("SelectionLevel", typeof(SiESelectionLevel), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(SiESelectionLevel.RestorationElement, SelectionLevelPropertyChanged));


    /// <summary>
    /// Only an unchecked plain restoration element gets false. An indeterminate button has
    /// IsChecked null, which is not false, so it gets true at every level.
    /// </summary>
    private static void SelectionLevelPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      SiCRestorationSelectorElementButton aTmp = d as SiCRestorationSelectorElementButton;
      if (aTmp != null)
      {
        if (aTmp.IsChecked == false && aTmp.SelectionLevel == SiESelectionLevel.RestorationElement)
        {
          aTmp.SelectionState = false;
        }
        else
        {
          aTmp.SelectionState = true;
        }
      }
    }

    /// <summary>
    /// Wert wird gesetzt
    /// </summary>
    public SiESelectionLevel SelectionLevel
    {
      get { return (SiESelectionLevel)GetValue(SelectionLevelProperty); }
      set { SetValue(SelectionLevelProperty, value); }
    }
    #endregion

    #region DP RestorationElementId 

    /// <summary>
    /// Property für die Eigenschaft, die RestorationElementId darstellt, die hiermit verlinkt ist.
    /// </summary>
    public static readonly DependencyProperty RestorationElementIdProperty = DependencyProperty.Register("RestorationElementId", typeof(string), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(string.Empty, RestorationElementIdPropertyChanged));
    
    /// <summary>
    /// Anchor keys and the helper are set before the separator flag; both use the new id.
    /// </summary>
    private static void RestorationElementIdPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      SetDependencyKeys(d);

      var obj = d as SiCRestorationSelectorElementButton;
      if (obj != null)
      {
        var tmpSeparator = SiCRestorationElementHelper.IsSeparatorElement(obj.RestorationElementId);
        obj.SetValue(IsSeparatorElementProperty, tmpSeparator);
      }
    }

    /// <summary>
    /// Called on every RestorationElementId change and every AllowSetStepMenuPositionKey change, so
    /// it can run several times for one button. The user notification helper is attached only while
    /// none is set and only when the model holds a comparable item with this id. Bridge member IDs
    /// reach the helper only if it existed before this call, so the call that first attaches it
    /// registers no bridge targets.
    /// </summary>
    private static void SetDependencyKeys(DependencyObject d)
    {
      // A direct cast; both callbacks that call this are registered on this type, so d is always
      // this type or a subclass.
      var selectorElementButton = (SiCRestorationSelectorElementButton)d;

      if (selectorElementButton.AllowSetStepMenuPositionKey)
      {
        // The third argument is false for the button's own id and true for bridge member IDs.
        SiCPositionAnchor.AddKey(selectorElementButton, new SiCStepMenuPositionKey(SiEMenuTarget.Restoration, SiEMenuTargetKind.Element, selectorElementButton.RestorationElementId), false);
      }

      // A null result means the element has no bridge, and the loop is skipped.
      List<SiISelectionListItem> tmpBridgeItems = SiCRestorationSelectorController.Instance.RestorationElementsModel.GetBridgeItems(selectorElementButton.RestorationElementId);
      if (tmpBridgeItems != null)
      {
        foreach (SiISelectionListItem tmpElement in tmpBridgeItems)
        {
          SiCRestorationElementSelectorInfoViewModel tmp = tmpElement as SiCRestorationElementSelectorInfoViewModel;
          if (tmp != null)
          {
            if (selectorElementButton.AllowSetStepMenuPositionKey)
            {
              SiCPositionAnchor.AddKey(selectorElementButton, new SiCStepMenuPositionKey(SiEMenuTarget.Restoration, SiEMenuTargetKind.Element, tmp.RestorationElementID), true);
            }

            if (selectorElementButton.userNotificationHelper != null)
            {
              selectorElementButton.userNotificationHelper.AddTargetID(tmp.RestorationElementID);
            }
          }
        }
      }

      if (selectorElementButton.userNotificationHelper == null)
      {
        var notExistsItem = SiCRestorationSelectorController.Instance.RestorationElementsModel.Items.OfType<SiCRestorationElementSelectorInfoComparableViewModel>().Any(model => (model.RestorationElementID == selectorElementButton.RestorationElementId));

        if (notExistsItem)
        {

          var userNotificationHelper = SiCUserNotificationHelper.GetInstanceById(selectorElementButton.RestorationElementId, EUserNotificationTargetArea.RestorationSysActionSelector);
          if (userNotificationHelper != null)
          {
            if (selectorElementButton.userNotificationHelper != null)
            {
              selectorElementButton.userNotificationHelper.NotificationChangedEvent -= selectorElementButton.OnNotificationChanged;
            }

            selectorElementButton.userNotificationHelper = userNotificationHelper;
            userNotificationHelper.NotificationChangedEvent += selectorElementButton.OnNotificationChanged;
            // Registered only here; UnloadedHandler removes it.
            userNotificationHelper.AddBeforeSubSystemSwitchDelegate(selectorElementButton.DoCallBeforeSubSystemSwitch);
            // Bindings on UserNotificationHelper re-read it, since it is a plain property and not
            // a dependency property.
            selectorElementButton.OnPropertyChanged("UserNotificationHelper");
          }
        }
      }
    }

    /// <summary>
    /// Wert wird gesetzt
    /// </summary>
    public string RestorationElementId
    {
      get { return (string)GetValue(RestorationElementIdProperty); }
      set { SetValue(RestorationElementIdProperty, value); }
    }
    #endregion

    #region DP Text

    /// <summary>
    ///   Property für die Eigenschaft, den Text darstellt, der einem benutzer anzuzeigen ist.
    /// </summary>
    public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(SiCRestorationSelectorElementButton),
      new FrameworkPropertyMetadata(string.Empty));

    /// <summary>
    /// Wert wird gesetzt
    /// </summary>
    public string Text
    {
      get { return (string)GetValue(TextProperty); }
      set { SetValue(TextProperty, value); }
    }
    #endregion

    #region DP ImageSource 

    /// <summary>
    ///   Property für die Eigenschaft, die Icon source für das element ist.
    /// </summary>
    public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(SiCRestorationSelectorElementButton),
      new FrameworkPropertyMetadata(null));


    /// <summary>
    /// Wert wird gesetzt
    /// </summary>
    public ImageSource ImageSource
    {
      get { return (ImageSource)GetValue(ImageSourceProperty); }
      set { SetValue(ImageSourceProperty, value); }
    }
    #endregion

    #region DP ShowToolTip

    /// <summary>
    ///   Property für die Eigenschaft, die bestimmt ob für dieses Element ein ToolTip anzuzeigen ist.
    /// </summary>
    public static readonly DependencyProperty ShowToolTipProperty = DependencyProperty.Register("ShowToolTip", typeof(bool), typeof(SiCRestorationSelectorElementButton),
      new FrameworkPropertyMetadata(null));


    /// <summary>
    /// Wert wird gesetzt
    /// </summary>
    public bool ShowToolTip
    {
      get { return (bool)GetValue(ShowToolTipProperty); }
      set { SetValue(ShowToolTipProperty, value); }
    }
    #endregion

    #region DP UserNotificationHelper


    /// <summary>
    /// Changes are announced through PropertyChanged, not through a dependency property.
    /// </summary>
    public SiCUserNotificationHelper UserNotificationHelper
    {
      get { return this.userNotificationHelper; }
    }

    #endregion




    #region DP AllowSetStepMenuPositionKeyProperty

    // ReSharper disable once InconsistentNaming    
    public static readonly DependencyProperty AllowSetStepMenuPositionKeyProperty = DependencyProperty.Register("SetStepMenuPositionKey", typeof(bool), typeof(SiCRestorationSelectorElementButton),
      new FrameworkPropertyMetadata(false, SetStepMenuPositionKeyPropertyChanged));

    /// <summary>
    /// Changing the flag reruns all of SetDependencyKeys, including the helper lookup.
    /// </summary>
    private static void SetStepMenuPositionKeyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      SetDependencyKeys(d);
    }

    public bool AllowSetStepMenuPositionKey
    {
      get { return (bool)GetValue(AllowSetStepMenuPositionKeyProperty); }
      set { SetValue(AllowSetStepMenuPositionKeyProperty, value); }
    }

    #endregion

    #region DP ShowFlyout


    public static readonly DependencyProperty ShowFlyoutProperty = DependencyProperty.Register("ShowFlyout", typeof(bool), typeof(SiCRestorationSelectorElementButton),
      new FrameworkPropertyMetadata(false));

    [Browsable(true)]
    [Category("Evvovik")]
    [Description("Steuert ob das Flyout angezeigt werden soll.")]
    public bool ShowFlyout
    {
      get { return (bool)GetValue(ShowFlyoutProperty); }
      set { SetValue(ShowFlyoutProperty, value); }
    }
    #endregion

    #region DP MillProgressDescriptionText

    public static readonly DependencyProperty MillProgressDescriptionTextProperty = DependencyProperty.Register("MillProgressDescriptionText", typeof(string), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata());


    [Browsable(true)]
    [Category("Evvovik")]
    [Description("Zeigt die Estimation Zeit des Millings")]
    public string MillProgressDescriptionText
    {
      get { return (string)GetValue(MillProgressDescriptionTextProperty); }
      set { SetValue(MillProgressDescriptionTextProperty, value); }
    }
    #endregion

    #region DP MillProgressHeaderProperty 
    public static readonly DependencyProperty MillProgressHeaderProperty = DependencyProperty.Register("MillProgressHeader", typeof(string), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata());

    [Browsable(true)]
    [Category("Evvovik")]
    [Description("Gibt an ob geschleift oder gefräßt wird")]
    public string MillProgressHeader
    {
      get { return (string)GetValue(MillProgressHeaderProperty); }
      set { SetValue(MillProgressHeaderProperty, value); }
    }
    #endregion

    #region DP IsConnector 

    public static readonly DependencyProperty IsConnectorProperty = DependencyProperty.Register("IsConnector", typeof(bool), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(false));

    /// <summary>
    /// Gibt an, ob es sich bei diesem Button um einen Connector handelt
    /// </summary>
    [Browsable(true)]
    [Category("Evvovik")]
    [Description("Gibt an, ob es sich bei diesem Button um einen Connector handelt.")]
    public bool IsConnector
    {
      get { return (bool)GetValue(IsConnectorProperty); }
      set { SetValue(IsConnectorProperty, value); }
    }
    #endregion

    #region DP IsRestorationElement 

    /// <summary>
    /// Property für die Eigenschaft, ob für dieses Element ein Restoration ist.
    /// </summary>
    public static readonly DependencyProperty IsRestorationElementProperty = DependencyProperty.Register("IsRestorationElement", typeof(bool), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(false));

    /// <summary>
    /// Gibt an, ob es sich bei diesem Button um ein RestorationElement handelt
    /// </summary>
    [Browsable(true)]
    [Category("Evvovik")]
    [Description("Gibt an, ob es sich bei diesem Button um ein RestorationElement handelt.")]
    public bool IsRestorationElement
    {
      get { return (bool)GetValue(IsRestorationElementProperty); }
      set { SetValue(IsRestorationElementProperty, value); }
    }
    #endregion

    #region DP IsDashLineElement 

    /// <summary>
    /// Property für die Eigenschaft, ob für dieses Element ein DashLineElement darstellt.
    /// </summary>
    public static readonly DependencyProperty IsSeparatorElementProperty = DependencyProperty.Register("IsSeparatorElement", typeof(bool), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(false));

    /// <summary>
    /// Gibt an, ob es sich bei diesem Button um ein SeparatorElement handelt
    /// </summary>
    [Browsable(true)]
    [Category("Evvovik")]
    [Description("Gibt an, ob es sich bei diesem Button um ein SeparatorElement handelt.")]
    public bool IsSeparatorElement
    {
      get { return (bool)GetValue(IsSeparatorElementProperty); }
      set { SetValue(IsSeparatorElementProperty, value); }
    }
    #endregion

    #region Event InstanceCreated

    /// <summary>
    /// This event is static and shared by all instances. Constructing any new button makes every
    /// loaded button recheck whether it must scroll into view. Buttons subscribe in Loaded and
    /// leave in Unloaded, so the static event holds only loaded buttons.
    /// </summary>
    private static event EventHandler InstanceCreated;
    #endregion


    static SiCRestorationSelectorElementButton()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(typeof(SiCRestorationSelectorElementButton)));
    }

    /// <summary>
    /// The new instance raises InstanceCreated before it subscribes, which it does only in Loaded,
    /// so it never reacts to its own creation.
    /// </summary>
    public SiCRestorationSelectorElementButton()
    {
      this.IsVisibleChanged += IsVisibleChangedHandler;
      Loaded += LoadedHandler;
      Unloaded += UnloadedHandler;

      RaiseInstanceCreated();
      _isFaceLift = SiCThemeSettings.CurrentControlStyle == EControlStyle.FaceLift;
    }

    private void IsVisibleChangedHandler(object sender, DependencyPropertyChangedEventArgs e)
    {
      if (UserNotificationHelper != null)
      {
        // When the current instance is displayed, a check is run for every notification change.
        // This ensures that necessary repaints are performed while the instance is visible.
        if (IsVisible == true)
        {
          // Removing before adding keeps repeated visibility changes from subscribing the same
          // handler twice.
          UserNotificationHelper.NotificationChangedEvent -= OnNotificationChanged;
          UserNotificationHelper.NotificationChangedEvent += OnNotificationChanged;
          this.OnPropertyChanged("UserNotificationHelper");
        }

        // When the current instance gets hidden the notification check event inside the UserNotificationHelper is removed.
        // (Event subcribtion count reduction to avoid memory leaks)
        else
          UserNotificationHelper.NotificationChangedEvent -= OnNotificationChanged;
      }
    }

    private void RaiseInstanceCreated()
    {
      var tmp = InstanceCreated;
      if (tmp != null)
      {
        InstanceCreated(this, EventArgs.Empty);
      }
    }

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();

      // SiCRestorationSelectorBridgeButton keeps its own SelectionState handling. Here Bridge and
      // MasterBridge levels always show as selected, and any other level shows as selected only
      // when checked.
      if (GetType() != typeof(SiCRestorationSelectorBridgeButton))
      {
        if (IsChecked == true || SelectionLevel == SiESelectionLevel.MasterBridge ||
            SelectionLevel == SiESelectionLevel.Bridge)
        {
          SelectionState = true;
        }
        else
        {
          SelectionState = false;
        }
      }
    }

    private void LoadedHandler(object sender, RoutedEventArgs e)
    {
      if (userNotificationHelper != null)
      {
        userNotificationHelper.NotificationChangedEvent += OnNotificationChanged;
      }

      // This runs before _parentWindow is captured, which is safe because CheckForBringIntoView
      // resolves the window itself.
      CheckForBringIntoView();
      _parentWindow = Window.GetWindow(this);
      if (_parentWindow != null)
      {
        _parentWindow.SizeChanged += ParentWindow_SizeChanged;
      }

      InstanceCreated += SiCRestorationSelectorElementButton_InstanceCreated;
      IsUnloaded = false;
    }

    private void UnloadedHandler(object sender, RoutedEventArgs e)
    {
      if (userNotificationHelper != null)
      {
        // An open notification dialog is closed when the button leaves the tree.
        if (userNotificationHelper.CurrentNotificationDialogVisible)
          userNotificationHelper.CurrentNotificationDialogVisible = false;

        userNotificationHelper.NotificationChangedEvent -= OnNotificationChanged;
        userNotificationHelper.RemoveBeforeSubSystemSwitchDelegate(DoCallBeforeSubSystemSwitch);
      }

      // Anchor keys come back only when SetDependencyKeys runs again, which happens on a change of
      // RestorationElementId or AllowSetStepMenuPositionKey, not on reload.
      SiCPositionAnchor.ClearAnchors(this);

      if (_parentWindow != null)
      {
        _parentWindow.SizeChanged -= ParentWindow_SizeChanged;
        _parentWindow = null;
      }

      InstanceCreated -= SiCRestorationSelectorElementButton_InstanceCreated;
      IsUnloaded = true;
    }

    private void ParentWindow_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      CheckForBringIntoView();
    }

    private void SiCRestorationSelectorElementButton_InstanceCreated(object sender, EventArgs e)
    {
      CheckForBringIntoView();
    }

    private void OnNotificationChanged(object sender, SiCShowUserNotificationEventArgs args)
    {
      this.OnPropertyChanged("UserNotificationHelper");
    }



    /// <summary>
    /// Before the subsystem switch, an action click for this element is sent to the
    /// RestorationSysActionSelector list, with tab changes disallowed.
    /// </summary>
    private void DoCallBeforeSubSystemSwitch(SiSUserNotificationData data)
    {
      SiSMessageWFASelectionListData e = new SiSMessageWFASelectionListData();
      e.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.RestorationSysActionSelector);
      e.selectionClickType = SiESelectionClickType.Action;
      e.m_sRestorationElementID = this.RestorationElementId;
      e.m_bIsAllowTabChange = false;

      SiCSelectionListManager.Instance.Send(e);
    }

    #region INotifyPropertyChanged Members and Helper
    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
      var tmpPropertyChanged = PropertyChanged;
      if (tmpPropertyChanged != null)
      {
        tmpPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion //INotifyPropertyChanged Members and Helper

    /// <summary>
    /// base.OnChecked runs first so that IsChecked is already true when CheckForBringIntoView tests
    /// it. If no id can be found, the step menu is left as it was.
    /// </summary>
    protected override void OnChecked(RoutedEventArgs e)
    {
      base.OnChecked(e);
      CheckForBringIntoView();

      var restorationElementId = string.Empty;
      var context = this.DataContext;
      var infoContext = context as SiCRestorationElementSelectorInfoComparableViewModel;
      if (infoContext != null &&
        // workaround: in case that the context was grouped. 
        infoContext.SelectionLevel == SiESelectionLevel.MasterBridge)
      {
        var possibleBridgeId = infoContext.BridgeID;

        if (!string.IsNullOrEmpty(possibleBridgeId) &&
            infoContext.SelectionLevel == SiESelectionLevel.Bridge)
        {
          restorationElementId = possibleBridgeId;
        }
        else
        {
          restorationElementId = infoContext.RestorationElementID;
        }
        if (!_isFaceLift)
        {
          SelectionState = true;
        }
      }
      else
      {
        // workaround: in case that the context will be grouped by group-header
        var groupContext = context as CollectionViewGroup;
        if (groupContext != null)
        {
          // Inside a group the MasterBridge entry is the preferred source of the id; otherwise the
          // group name is used.
          var item = groupContext.Items.FirstOrDefault(item1 => IsPrimarySelectedItem(item1)) as SiCRestorationElementSelectorInfoComparableViewModel;
          if (item != null)
          {
            restorationElementId = item.RestorationElementID;
          }
          else
          {
            // A null group name leaves the id null, and the step menu update below is then
            // skipped.
            restorationElementId = groupContext.Name?.ToString();
          }
        }
      }

      if (!string.IsNullOrEmpty(restorationElementId))
      {
        //Angezeigtes ist mit ausgewähltem nicht identisch darum an diese Stelle aktualisieren
        SiCStepMenuManager.Instance.UpdateRestorationStepMenuAdapter(restorationElementId);
      }
    }

    protected override void OnUnchecked(RoutedEventArgs e)
    {
      base.OnUnchecked(e);

      // Bridge and MasterBridge levels keep their SelectionState when unchecked.
      if (SelectionLevel == SiESelectionLevel.RestorationElement)
      {
        SelectionState = false;
      }
    }

    /// <summary>
    /// Bridge levels stay selected; a plain element becomes indeterminate (null).
    /// </summary>
    protected override void OnIndeterminate(RoutedEventArgs e)
    {
      base.OnIndeterminate(e);
      if (SelectionLevel == SiESelectionLevel.MasterBridge ||
          SelectionLevel == SiESelectionLevel.Bridge)
      {
        SelectionState = true;
      }
      else
      {
        SelectionState = null;
      }
    }

    /// <summary>
    /// Only a checked button scrolls, and only horizontal overflow counts. The PresentationSource
    /// check comes first because PointToScreen throws for a visual that is not connected to one.
    /// Inside an SiCScrollViewerBaseSmallButtons the left and right edges are taken in content
    /// space and compared with the content render size. For example, with a width of 400, a left
    /// edge of 350 and ActualWidth 80, the right edge is 430 and BringIntoView runs. Without that
    /// parent the window's ActualWidth is the bound.
    /// </summary>
    private void CheckForBringIntoView()
    {
      if (IsChecked == true)
      {
        var source = PresentationSource.FromVisual(this);
        if (source != null)
        {
          Point topLeft = new Point(0, 0);
          Point topRight = new Point(ActualWidth, 0);
          Point point1 = this.PointToScreen(topLeft);
          Point point2 = this.PointToScreen(topRight);

          var scrollJail = SiCVisualTreeTools.FindParent<SiCScrollViewerBaseSmallButtons>(this);
          Window window = Window.GetWindow(this);
          if (scrollJail != null)
          {
            point1 = scrollJail.TranslatePointToContent(topLeft, this);
            point2 = scrollJail.TranslatePointToContent(topRight, this);
            var jailSize = scrollJail.GetContentRenderSize();
            if (point1.X < 0 || point2.X > jailSize.Width)
            {
              BringIntoView();
            }
          }
          else if (window != null)
          {
            if (point1.X < 0 || point2.X > window.ActualWidth)
            {
              BringIntoView();
            }
          }
        }
      }
    }

    /// <summary>
    /// A group's primary item is its MasterBridge entry.
    /// </summary>
    private bool IsPrimarySelectedItem(object item)
    {
      var restorationElementSelectorInfoComparableViewModel = item as SiCRestorationElementSelectorInfoComparableViewModel;

      return restorationElementSelectorInfoComparableViewModel != null 
        && restorationElementSelectorInfoComparableViewModel.SelectionLevel == SiESelectionLevel.MasterBridge;
    }
  }
}
