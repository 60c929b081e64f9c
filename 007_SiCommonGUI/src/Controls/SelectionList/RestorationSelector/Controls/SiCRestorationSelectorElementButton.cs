/*
 * A toggle button for one restoration entry in a selection list, with its state exposed as WPF
 * dependency properties that templates and bindings read. Some properties drive others: a positive
 * mill progress switches the mill-progress-active flag on, and that flag is passed on to the user
 * notification helper, while a new restoration element id recomputes the separator flag. The
 * constructor hooks the visibility, load and unload events and records whether the facelift
 * control style is current; while the button is visible it listens for notification changes. When
 * checked, it works out a restoration element id from its data context, which may be a single view
 * model or a collection group, and asks the step menu manager to update its adapter for that id.
 */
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
  public partial class SiCRestorationSelectorElementButton : SiCToggleButton, INotifyPropertyChanged
  {
    /// <summary>
    /// Overwritten in the constructor from the current theme style; when it is true, OnChecked
    /// leaves SelectionState untouched.
    /// </summary>
    private bool _isFaceLift = true;

    private Window _parentWindow;

    private SiCUserNotificationHelper userNotificationHelper;

    public bool IsUnloaded { get; private set; }

    #region DP VisualisationProperty

    /// <summary>
    /// Property für die Visualisation
    /// </summary>
    public static readonly DependencyProperty VisualisationProperty = DependencyProperty.Register("Visualisation", typeof(VisualisationStates), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(VisualisationStates.Restoration));

    #endregion

    #region DP Mill-Progress

    /// <summary>
    /// Registered with both a change callback, which derives the mill-progress-active flag, and a
    /// coerce callback.
    /// </summary>
    public static readonly DependencyProperty MillProgressProperty = DependencyProperty.Register("MillProgress", typeof(double), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(MillProgressPropertyChanged, MillProgressCoerceValue));

    /// <summary>
    /// Only a SiCRestorationSelectorElementButton sender with a non-null new value is handled; any
    /// other sender is ignored.
    /// </summary>
    private static void MillProgressPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      SiCRestorationSelectorElementButton theMainListItem = sender as SiCRestorationSelectorElementButton;
      if (theMainListItem != null)
        if ((args.NewValue != null))
        {
          // Strictly positive progress counts as active: 0.35 sets the flag true, while 0 or any
          // negative value sets it false. SetCurrentValue changes the value without replacing a
          // binding on MillProgressActiveProperty.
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
    /// Forwards the new active flag to the notification helper field. If that field is still null
    /// when the flag changes, the change is not forwarded here.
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
    #endregion

    #region DP ExpandOnSelection 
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
    /// Typed as a nullable bool with a default of false.
    /// </summary>
    public static readonly DependencyProperty SelectionStateProperty = DependencyProperty.Register("SelectionState", typeof(bool?), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(false));

    #endregion

    #region DP SelectionLevel 

    /// <summary>
    /// Property for binding single SelectionItem state
    /// </summary>
    public static readonly DependencyProperty SelectionLevelProperty = DependencyProperty.Register("SelectionLevel", typeof(SiESelectionLevel), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(SiESelectionLevel.none, SelectionLevelPropertyChanged));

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
    /// SetDependencyKeys runs first, then the separator flag is recomputed from the new id, so
    /// IsSeparatorElement follows every id change.
    /// </summary>
    private static void RestorationElementIdPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      SetDependencyKeys(d);

      var obj = d as SiCRestorationSelectorElementButton;
      if (obj != null)
      {
        var tmpSeparator = SiCRestorationElementHelper.IsSeparatorElement(obj.RestorationElementId);
        // SetValue stores a local value, which replaces any binding set on IsSeparatorElement.
        obj.SetValue(IsSeparatorElementProperty, tmpSeparator);
      }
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
    #endregion

    #region DP ShowToolTip

    /// <summary>
    ///   Property für die Eigenschaft, die bestimmt ob für dieses Element ein ToolTip anzuzeigen ist.
    /// </summary>
    public static readonly DependencyProperty ShowToolTipProperty = DependencyProperty.Register("ShowToolTip", typeof(bool), typeof(SiCRestorationSelectorElementButton),
      new FrameworkPropertyMetadata(null));
    #endregion

    #region DP UserNotificationHelper
    #endregion




    #region DP AllowSetStepMenuPositionKeyProperty

    // ReSharper disable once InconsistentNaming    
    public static readonly DependencyProperty AllowSetStepMenuPositionKeyProperty = DependencyProperty.Register("SetStepMenuPositionKey", typeof(bool), typeof(SiCRestorationSelectorElementButton),
      new FrameworkPropertyMetadata(false, SetStepMenuPositionKeyPropertyChanged));

    /// <summary>
    /// Performs the same key refresh that a restoration element id change triggers.
    /// </summary>
    private static void SetStepMenuPositionKeyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      SetDependencyKeys(d);
    }

    #endregion

    #region DP ShowFlyout


    public static readonly DependencyProperty ShowFlyoutProperty = DependencyProperty.Register("ShowFlyout", typeof(bool), typeof(SiCRestorationSelectorElementButton),
      new FrameworkPropertyMetadata(false));
    #endregion

    #region DP MillProgressDescriptionText
    #endregion

    #region DP MillProgressHeaderProperty 
    public static readonly DependencyProperty MillProgressHeaderProperty = DependencyProperty.Register("MillProgressHeader", typeof(string), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata());
    #endregion

    #region DP IsConnector 

    public static readonly DependencyProperty IsConnectorProperty = DependencyProperty.Register("IsConnector", typeof(bool), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(false));
    #endregion

    #region DP IsRestorationElement 

    /// <summary>
    /// Property für die Eigenschaft, ob für dieses Element ein Restoration ist.
    /// </summary>
    public static readonly DependencyProperty IsRestorationElementProperty = DependencyProperty.Register("IsRestorationElement", typeof(bool), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(false));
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
    /// The event is static, so a single subscriber hears about every button created in the process.
    /// </summary>
    private static event EventHandler InstanceCreated;
    #endregion
    /// <summary>
    /// RaiseInstanceCreated runs inside the constructor, before any XAML property values or a
    /// DataContext have been applied to the new button.
    /// </summary>
    public SiCRestorationSelectorElementButton()
    {
      this.IsVisibleChanged += IsVisibleChangedHandler;
      Loaded += LoadedHandler;
      Unloaded += UnloadedHandler;

      RaiseInstanceCreated();
      _isFaceLift = SiCThemeSettings.CurrentControlStyle == EControlStyle.FaceLift;
    }

    /// <summary>
    /// Nothing happens while UserNotificationHelper is null, so the subscription is made only on a
    /// later visibility change after the helper is available.
    /// </summary>
    private void IsVisibleChangedHandler(object sender, DependencyPropertyChangedEventArgs e)
    {
      if (UserNotificationHelper != null)
      {
        // When the current instance is displayed, a check is run for every notification change.
        // This ensures that necessary repaints are performed while the instance is visible.
        if (IsVisible == true)
        {
          // Removing before adding keeps exactly one subscription: after three hide and show
          // cycles the handler is still attached once. The PropertyChanged raise below makes
          // bindings re-read the helper when the button appears.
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

    /// <summary>
    /// The null check on the local copy skips the call when nothing has subscribed to the static
    /// event.
    /// </summary>
    private void RaiseInstanceCreated()
    {
      var tmp = InstanceCreated;
      if (tmp != null)
      {
        InstanceCreated(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Handler for the static InstanceCreated event; it repeats the bring-into-view check when
    /// another button is created.
    /// </summary>
    private void SiCRestorationSelectorElementButton_InstanceCreated(object sender, EventArgs e)
    {
      CheckForBringIntoView();
    }

    #region INotifyPropertyChanged Members and Helper
    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Copying the delegate to a local first means a subscriber that detaches between the null
    /// check and the call cannot cause a null invocation.
    /// </summary>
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
    /// The base call comes first so the button is already in its checked state before the
    /// bring-into-view check and the step menu update.
    /// </summary>
    protected override void OnChecked(RoutedEventArgs e)
    {
      base.OnChecked(e);
      CheckForBringIntoView();

      var restorationElementId = string.Empty;
      var context = this.DataContext;
      var infoContext = context as SiCRestorationElementSelectorInfoComparableViewModel;
      // A view model context is used only when its level is MasterBridge. A view model at any
      // other level drops into the else branch, where the group cast gives null, the id stays
      // empty and no adapter update is made.
      if (infoContext != null &&
        // workaround: in case that the context was grouped. 
        infoContext.SelectionLevel == SiESelectionLevel.MasterBridge)
      {
        var possibleBridgeId = infoContext.BridgeID;

        // The bridge id is chosen only when it is non-empty and this level test also holds;
        // otherwise the element's own id is taken.
        if (!string.IsNullOrEmpty(possibleBridgeId) &&
            infoContext.SelectionLevel == SiESelectionLevel.Bridge)
        {
          restorationElementId = possibleBridgeId;
        }
        else
        {
          restorationElementId = infoContext.RestorationElementID;
        }
        // In the non-facelift style, checking the button also marks its SelectionState as true.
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
          // For a group header, the first item at MasterBridge level supplies the id; if there is
          // none, the group name is used instead. Example: a group named "X" with no MasterBridge
          // items yields the id "X".
          var item = groupContext.Items.FirstOrDefault(item1 => IsPrimarySelectedItem(item1)) as SiCRestorationElementSelectorInfoComparableViewModel;
          if (item != null)
          {
            restorationElementId = item.RestorationElementID;
          }
          else
          {
            // A null group name gives a null id, which the empty check below treats the same as an
            // empty string.
            restorationElementId = groupContext.Name?.ToString();
          }
        }
      }

      // An id that is empty or null, for example from an unmatched context, skips the update, so
      // the step menu keeps its previous adapter.
      if (!string.IsNullOrEmpty(restorationElementId))
      {
        //Angezeigtes ist mit ausgewähltem nicht identisch darum an diese Stelle aktualisieren
        SiCStepMenuManager.Instance.UpdateRestorationStepMenuAdapter(restorationElementId);
      }
    }

    /// <summary>
    /// Predicate for the group search: any item that is not a
    /// SiCRestorationElementSelectorInfoComparableViewModel counts as not matching, as does a view
    /// model at any other level.
    /// </summary>
    private bool IsPrimarySelectedItem(object item)
    {
      var restorationElementSelectorInfoComparableViewModel = item as SiCRestorationElementSelectorInfoComparableViewModel;

      return restorationElementSelectorInfoComparableViewModel != null 
        && restorationElementSelectorInfoComparableViewModel.SelectionLevel == SiESelectionLevel.MasterBridge;
    }
  }
}
