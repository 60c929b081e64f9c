/*
 * Coordinates the side panel as a single WPF element. It holds one list model per tool group and
 * builds one styled, localized group button for each entry of a static dictionary. It turns list
 * changes, selection changes, mouse-over changes and button clicks into transitions on
 * SiCSidePanelStateMachine. A click runs DoGroupSelection, which records TargetGroupButton and
 * fires a transition. BindBubbleTo later maps a selection target to the button the bubble anchors
 * to, the item views it shows and the model its IsBubbleVisible binding follows. Queued boolean
 * set-value messages toggle IsBubbleAlwayDominant, which coerces both mouse-over properties to
 * true.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.SidePanel.Models;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Collections.Specialized;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Collections.Generic;
using SiCommonGUI.MessageHandler;
using System.Windows.Input;
using FenraNo;
using FenraNo.Base;
using FenraNo.Commands;
using FenraNo.Markup;
using System.Windows.Threading;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.SidePanel.Manager
{
  public class SiCSidePanelManager : FrameworkElement, INotifyPropertyChanged
  {
    /// <summary>
    /// Last target stored through ClickedTargetItem. It is set by the admin and restoration
    /// branches of ToolListItemsChanged and reset to eTarget_Invalid when the bubble hides.
    /// </summary>
    private VelleVan.Consts.SiESelectionTarget clickedTargetItem;
    /// <summary>
    /// Incoming set-value messages are enqueued here by
    /// MessageDelegatesHandler_InterfaceSetValueMsgData. The queue hands each one back through its
    /// ProcessCommand event to OnMessageQueue_ProcessCommand.
    /// </summary>
    private readonly SiCCommandQueue<VelleVan.Consts.SiSSetValueMsgData> messageQueueMsgData;
    /// <summary>
    /// Group buttons in the order the constructor enumerates _dictGroupButtons. They are exposed
    /// through ButtonsViewSource.
    /// </summary>
    private readonly ObservableCollection<ButtonBase> buttons;
    /// <summary>
    /// Its Source is attached lazily on the first read of ButtonsViewSource.
    /// </summary>
    private readonly CollectionViewSource buttonsViewSource;
    /// <summary>
    /// Starts true in the constructor. While it is true, IsMouseOverSidePanelCoerceCallback forces
    /// both mouse-over properties to true.
    /// </summary>
    private bool isBubbleAlwayDominant;
    /// <summary>
    /// Returned by both SidePanelViewOptions and SidePanelViewSelection, so those two properties
    /// always give the same object.
    /// </summary>
    private readonly SiCSidePanelViewSelectionWrapperModel sidePanelViewSelection;
    /// <summary>
    /// Plain tool-list models, one per group. CanDoGroupSelection reads their IsEnabled, IsVisible
    /// and Items, and BindBubbleTo shows their ItemsViewSource.
    /// </summary>
    private readonly SiCSidePanelToolListModel sidePanelViewObjects;
    private readonly SiCSidePanelToolListModel sidePanelAnalyzingTools;
    private readonly SiCSidePanelToolListModel sidePanelAcquisitionTools;
    private readonly SiCSidePanelToolListModel sidePanelAcquisitionMode;
    private readonly SiCSidePanelToolListModel sidePanelAcquisitionOptions;
    private readonly SiCSidePanelToolListModel sidePanelReconstructionOptions;
    private readonly SiCSidePanelToolListModel sidePanelAcquisitionAddAreas;
    private readonly SiCSidePanelToolListModel sidePanelAcquisitionUnlock;
    private readonly SiCSidePanelToolListModel sidePanelModelOptions;
    /// <summary>
    /// Its item count decides whether a bagel click is "with" or "without" tools, and whether
    /// BindBubbleTo falls back to the tool-aid list.
    /// </summary>
    private readonly SiCSidePanelBagelItemListModel sidePanelBagelTools;
    private readonly SiCSidePanelToolListModel sidePanelGroupBagelTools;
    /// <summary>
    /// Its Items drive the ToolAidListCleared and ToolAidListFilled transitions. Its
    /// SelectedToolAidFunction decides the bagel button icon and part of IsToolAidCollapsed.
    /// </summary>
    private readonly SiCSidePanelToolAidListModel sidePanelToolAid;
    /// <summary>
    /// Shown under the AdministrationVirtualSeating button when BindBubbleTo resolves to
    /// eTarget_VirtualSeatingToolAidList.
    /// </summary>
    private readonly SiCSidePanelToolAidListModel sidePanelVirtualSeatingToolAid;
    /// <summary>
    /// Its Items changes fire the restoration-bubble transitions synchronously, unlike the two
    /// tool-aid lists.
    /// </summary>
    private readonly SiCSidePanelToolAidListModel sidePanelRestorationMode;
    /// <summary>
    /// These admin list models also report SelectedItems changes, to AdminSelectedItemsChanged. The
    /// four restoration lists also need a selection before ToolListItemsChanged marks them as
    /// clicked.
    /// </summary>
    private readonly SiCSidePanelToolAidAdminListModel sidePanelSingleRestoration;
    /// <summary>
    /// The two design-mode models are used only as the DesignModeView source, for the single and
    /// bridge restoration targets.
    /// </summary>
    private readonly SiCSidePanelToolAidAdminListModel sidePanelSingleRestorationDesignMode;
    private readonly SiCSidePanelToolAidAdminListModel sidePanelBridgeRestoration;
    private readonly SiCSidePanelToolAidAdminListModel sidePanelBridgeRestorationDesignMode;
    private readonly SiCSidePanelToolAidAdminListModel sidePanelModelRestoration;
    private readonly SiCSidePanelToolAidAdminListModel sidePanelGuideRestoration;
    private readonly SiCSidePanelToolAidAdminListModel sidePanelAdministrationOptions;
    /// <summary>
    /// Hidden at construction. Through the visibility binding set up in the constructor, its group
    /// button therefore starts collapsed.
    /// </summary>
    private readonly SiCSidePanelBagelItemListModel sidePanelAdministrationVirtualSeating;
    private readonly SiCSidePanelToolListModel sidePanelArticulator;
    private readonly SiCSidePanelToolListModel sidePanelSmileDesign;
    /// <summary>
    /// The items view the bubble currently shows. BindBubbleTo replaces it, and
    /// ToolListItemsChanged compares its Source with the sender.
    /// </summary>
    private CollectionViewSource itemsViewSource;
    /// <summary>
    /// Null for every target except the single and bridge restoration lists.
    /// </summary>
    private CollectionViewSource designModeViewSource;
    /// <summary>
    /// Only the restoration, admin and virtual-seating branches of BindBubbleTo assign this. Other
    /// targets leave the previous value, so the "Selected" visual state stays on that earlier
    /// group.
    /// </summary>
    private SiEGroupButton selectedGroupButton;
    /// <summary>
    /// The group button the bubble is anchored to. CanDoGroupSelection clears the bubble when this
    /// button's group becomes disabled.
    /// </summary>
    private UIElement bubbleNupsyTarget;
    private bool isDesignModeVisible;
    /// <summary>
    /// The raw flag last written. The IsToolAidCollapsed getter combines it with the target and the
    /// tool-aid state, so a read can differ from what was set.
    /// </summary>
    private bool isToolAidCollapsed;

    /// <summary>
    /// One Button per group, created once and shared by the singleton. GetGroupButton returns null
    /// for any group that has no entry here. Every key must have a case in the constructor's
    /// switch; otherwise the switch throws while the static instance is being built, and the type
    /// fails to initialize.
    /// </summary>
    private static Dictionary<SiEGroupButton, Button> _dictGroupButtons = new Dictionary<SiEGroupButton, Button>()
    {
      {
        SiEGroupButton.ViewOptions,
        new Button()
      },
      {
        SiEGroupButton.BagelTools,
        new Button()
      },
      {
        SiEGroupButton.ViewObjects,
        new Button()
      },
      {
        SiEGroupButton.AnalyzingTools,
        new Button()
      },
      {
        SiEGroupButton.AcquisitionTools,
        new Button()
      },
      {
        SiEGroupButton.ModelOptions,
        new Button()
      },
      {
        SiEGroupButton.RestorationMode,
        new Button()
      },
      {
        SiEGroupButton.RestorationModeSingle,
        new Button()
      },
      {
        SiEGroupButton.RestorationModeBridge,
        new Button()
      },
      {
        SiEGroupButton.RestorationModeModel,
        new Button()
      },
      {
        SiEGroupButton.RestorationGuide,
        new Button()
      },
      {
        SiEGroupButton.AdministrationOptions,
        new Button()
      },
      {
        SiEGroupButton.AdministrationVirtualSeating,
        new Button()
      },
      {
        SiEGroupButton.AcquisitionMode,
        new Button()
      },
      {
        SiEGroupButton.AcquisitionOptions,
        new Button()
      },
      {
        SiEGroupButton.ReconstructionOptions,
        new Button()
      },
      {
        SiEGroupButton.AcquisitionAddAreas,
        new Button()
      },
      {
        SiEGroupButton.AcquisitionUnlock,
        new Button()
      },
      {
        SiEGroupButton.Articulator,
        new Button()
      },
      {
        SiEGroupButton.SmileDesign,
        new Button()
      }
    };

    /// <summary>
    /// Eagerly created singleton. Static initializers run in textual order, so _dictGroupButtons,
    /// declared above, is already filled when this constructor enumerates it.
    /// </summary>
    private static readonly SiCSidePanelManager instance = new SiCSidePanelManager();

    /// <summary>
    /// Reacts only to messages whose object kind is bool and whose type flags equal BooleanVal
    /// exactly; anything else is ignored. Dominance is set to the inverse of the value: a message
    /// with bVal false makes IsBubbleAlwayDominant true. The setter does not re-coerce the
    /// mouse-over properties, so the new rule applies the next time they are set.
    /// </summary>
    protected void OnMessageQueue_ProcessCommand(object sender, SiCHandledEventArgs<VelleVan.Consts.SiSSetValueMsgData> args)
    {
      // The flags are compared for equality, not masked. A flag set that combines BooleanVal with
      // other bits is therefore rejected.
      if (args.Data.eDataObject != EValueDataObject.eDO_BOOL || (int) args.Data.ValueData.uiDataTypes != (int)ECAIValueDataTypeFlags.BooleanVal)
        return;
      this.IsBubbleAlwayDominant = !args.Data.ValueData.bVal;
    }

    /// <summary>
    /// Only enqueues, and leaves handling to the queue's ProcessCommand event.
    /// </summary>
    private void MessageDelegatesHandler_InterfaceSetValueMsgData(object sender, SetValueMsgDataEventArgs e)
    {
      this.messageQueueMsgData.Enqueue(e.Data);
    }

    public void NotifyAutomaticBubbleCollapseChanged()
    {
    }

    /// <summary>
    /// Any valid value fires ToolClicked, even when it equals the current value. eTarget_Invalid is
    /// stored without a transition. PropertyChanged is raised in both cases.
    /// </summary>
    public VelleVan.Consts.SiESelectionTarget ClickedTargetItem
    {
      get
      {
        return this.clickedTargetItem;
      }
      set
      {
        this.clickedTargetItem = value;

        bool isValidTarget = value != VelleVan.Consts.SiESelectionTarget.eTarget_Invalid;
        if (isValidTarget)
        {
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.ToolClicked);
        }
        this.OnPropertyChanged(new PropertyChangedEventArgs("ClickedTargetItem"));
      }
    }

    /// <summary>
    /// The one shared instance. The constructor is private, so all callers and bindings reach the
    /// manager through this property.
    /// </summary>
    public static SiCSidePanelManager Instance
    {
      get
      {
        return SiCSidePanelManager.instance;
      }
    }

    /// <summary>
    /// Runs once, from the static initializer. It creates the models, wires the message queue,
    /// hides the admin virtual-seating model, then builds every group button. It subscribes to list
    /// changes last.
    /// </summary>
    private SiCSidePanelManager()
    {
      this.messageQueueMsgData = new SiCCommandQueue<VelleVan.Consts.SiSSetValueMsgData>();
      this.buttons = new ObservableCollection<ButtonBase>();
      this.buttonsViewSource = new CollectionViewSource();
      // Dominance is on from the start, so both mouse-over properties read true until a boolean
      // message switches it off.
      this.isBubbleAlwayDominant = true;
      this.sidePanelViewSelection = new SiCSidePanelViewSelectionWrapperModel();
      this.sidePanelViewObjects = new SiCSidePanelToolListModel();
      this.sidePanelAnalyzingTools = new SiCSidePanelToolListModel();
      this.sidePanelAcquisitionTools = new SiCSidePanelToolListModel();
      this.sidePanelAcquisitionMode = new SiCSidePanelToolListModel();
      this.sidePanelAcquisitionOptions = new SiCSidePanelToolListModel();
      this.sidePanelReconstructionOptions = new SiCSidePanelToolListModel();
      this.sidePanelAcquisitionAddAreas = new SiCSidePanelToolListModel();
      this.sidePanelAcquisitionUnlock = new SiCSidePanelToolListModel();
      this.sidePanelModelOptions = new SiCSidePanelToolListModel();
      this.sidePanelBagelTools = new SiCSidePanelBagelItemListModel();
      this.sidePanelGroupBagelTools = new SiCSidePanelToolListModel();
      this.sidePanelToolAid = new SiCSidePanelToolAidListModel();
      this.sidePanelVirtualSeatingToolAid = new SiCSidePanelToolAidListModel();
      this.sidePanelRestorationMode = new SiCSidePanelToolAidListModel();
      this.sidePanelSingleRestoration = new SiCSidePanelToolAidAdminListModel();
      this.sidePanelSingleRestorationDesignMode = new SiCSidePanelToolAidAdminListModel();
      this.sidePanelBridgeRestoration = new SiCSidePanelToolAidAdminListModel();
      this.sidePanelBridgeRestorationDesignMode = new SiCSidePanelToolAidAdminListModel();
      this.sidePanelModelRestoration = new SiCSidePanelToolAidAdminListModel();
      this.sidePanelGuideRestoration = new SiCSidePanelToolAidAdminListModel();
      this.sidePanelAdministrationOptions = new SiCSidePanelToolAidAdminListModel();
      this.sidePanelAdministrationVirtualSeating = new SiCSidePanelBagelItemListModel();
      this.sidePanelArticulator = new SiCSidePanelToolListModel();
      this.sidePanelSmileDesign = new SiCSidePanelToolListModel();
      this.itemsViewSource = new CollectionViewSource();
      this.designModeViewSource = new CollectionViewSource();

      this.messageQueueMsgData.ProcessCommand += new EventHandler<SiCHandledEventArgs<VelleVan.Consts.SiSSetValueMsgData>>(this.OnMessageQueue_ProcessCommand);
      // The static event keeps a reference to this singleton. The handler is never removed, which
      // fits an instance that lives as long as the type.
      MessageDelegatesHandler.InterfaceSetValueMsgData += new EventHandler<SetValueMsgDataEventArgs>(this.MessageDelegatesHandler_InterfaceSetValueMsgData);

      // Set before the buttons are built. The IsVisible binding created below then reads false,
      // and the converter maps false to Collapsed.
      this.SidePanelAdministrationVirtualSeating.IsVisible = false;
      // Builds the buttons from dictionary keys, not from the enum. A group missing from the
      // dictionary gets no button, no command and no shortcut.
      foreach (SiEGroupButton index in _dictGroupButtons.Keys)
      {
        Button groupButton = this.GetGroupButton(index);
        if (groupButton == null)
          continue;
        // Resource keys for the button's image and localized text. groupModel is filled only for
        // groups whose button visibility follows their model's IsVisible.
        string imageKey = "";
        string textKey = "";
        object groupModel = null;
        switch (index)
        {
          case SiEGroupButton.ViewObjects:
            imageKey = "IDI_SidePanelGroup_ViewObjects";
            textKey = "IDS_SidePanelGroup_ViewObjects";
            break;
          case SiEGroupButton.ViewOptions:
            imageKey = "IDI_SidePanelGroup_ViewOptions";
            textKey = "IDS_SidePanelGroup_ViewOptions";
            break;
          case SiEGroupButton.AnalyzingTools:
            imageKey = "IDI_SidePanelGroup_AnalyzingTools";
            textKey = "IDS_SidePanelGroup_AnalyzingTools";
            break;
          case SiEGroupButton.AcquisitionTools:
            imageKey = "IDI_SidePanelGroup_AcquisitionTools";
            textKey = "IDS_SidePanelGroup_AcquisitionTools";
            break;
          case SiEGroupButton.ModelOptions:
            imageKey = "IDI_SidePanelGroup_ModelingOptions";
            textKey = "IDS_SidePanelGroup_ModelingOptions";
            break;
          // The bagel button starts with the "nothing" icon and text. SetBagelToolsGroupButtonIcon
          // and the bagel branches of BindBubbleTo replace this DataContext later.
          case SiEGroupButton.BagelTools:
            imageKey = "IDI_eBIT_ToolNothing45";
            textKey = "IDS_eBIT_ToolNothing";
            break;
          case SiEGroupButton.RestorationMode:
            imageKey = "IDI_SidePanelGroup_RestorationMode";
            textKey = "IDS_SidePanelGroup_RestorationMode";
            break;
          // The restoration sub-groups use IDS_SidePanel_eTAF_ text keys, the same pattern
          // SetBagelToolsGroupButtonIcon builds from a tool-aid function name.
          case SiEGroupButton.RestorationModeSingle:
            imageKey = "IDI_SidePanelGroup_RestorationModeSingle";
            textKey = "IDS_SidePanel_eTAF_RestorationModeSingle";
            groupModel = this.SidePanelSingleRestoration;
            break;
          case SiEGroupButton.RestorationModeBridge:
            imageKey = "IDI_SidePanelGroup_RestorationModeBridge";
            textKey = "IDS_SidePanel_eTAF_RestorationModeBridge";
            groupModel = this.SidePanelBridgeRestoration;
            break;
          case SiEGroupButton.RestorationModeModel:
            imageKey = "IDI_SidePanelGroup_RestorationModeModel";
            textKey = "IDS_SidePanel_eTAF_RestorationModeModel";
            groupModel = this.SidePanelModelRestoration;
            break;
          case SiEGroupButton.AdministrationOptions:
            imageKey = "IDI_SidePanelGroup_AdministrationOptions";
            textKey = "IDS_SidePanelGroup_AdministrationOptions";
            groupModel = this.SidePanelAdministrationOptions;
            break;
          case SiEGroupButton.AdministrationVirtualSeating:
            imageKey = "IDI_SidePanelGroup_AdministrationVirtualSeating";
            textKey = "IDS_SidePanelGroup_AdministrationVirtualSeating";
            groupModel = this.SidePanelAdministrationVirtualSeating;
            break;
          case SiEGroupButton.AcquisitionMode:
            imageKey = "IDI_SidePanelGroup_AcquisitionMode";
            textKey = "IDS_SidePanelGroup_AcquisitionMode";
            break;
          case SiEGroupButton.AcquisitionOptions:
            imageKey = "IDI_SidePanelGroup_AcquisitionOptions";
            textKey = "IDS_SidePanelGroup_AcquisitionOptions";
            break;
          case SiEGroupButton.ReconstructionOptions:
            imageKey = "IDI_SidePanelGroup_ReconstructionOptions";
            textKey = "IDS_SidePanelGroup_ReconstructionOptions";
            break;
          case SiEGroupButton.AcquisitionAddAreas:
            imageKey = "IDI_SidePanelGroup_AcquisitionAddAreas";
            textKey = "IDS_SidePanelGroup_AcquisitionAddAreas";
            break;
          case SiEGroupButton.AcquisitionUnlock:
            imageKey = "IDI_SidePanelGroup_AcquisitionUnlock";
            textKey = "IDS_SidePanelGroup_AcquisitionUnlock";
            break;
          case SiEGroupButton.Articulator:
            imageKey = "IDI_SidePanelGroup_VirtualArticulator";
            textKey = "IDS_SidePanelGroup_Articulation";
            break;
          case SiEGroupButton.SmileDesign:
            imageKey = "IDI_SidePanelGroup_SmileDesign";
            textKey = "IDS_SidePanelGroup_SmileDesign";
            break;
          case SiEGroupButton.RestorationGuide:
            imageKey = "IDI_SidePanelGroup_RestorationGuide";
            textKey = "IDS_SidePanelGroup_RestorationGuide";
            groupModel = this.SidePanelGuideRestoration;
            break;
          default:
            // Reached for a dictionary key without a case here. Because this runs during static
            // initialization, it aborts creation of the singleton.
            throw new ArgumentOutOfRangeException();
        }
        // A resource reference rather than a fixed style, so the style resolves once the button
        // finds the resource in its tree and follows later changes to it.
        groupButton.SetResourceReference(FrameworkElement.StyleProperty, "GroupButtonStyle");
        // A per-iteration local that the two lambdas below capture. Each button's command
        // therefore always acts on its own group.
        SiEGroupButton groupButtonTypeDeepCopy = SiCDeepCopyHelper.DeepCopy<SiEGroupButton>(index);
        // WPF calls CanExecute whenever commands are requeried. CanDoGroupSelection also updates
        // button visibility and may clear the bubble, so these side effects run on every requery,
        // not only on clicks.
        groupButton.Command = new SiCRelayCommand(param =>  this.DoGroupSelection(groupButtonTypeDeepCopy), param => this.CanDoGroupSelection(groupButtonTypeDeepCopy));
        // The pair is the button's DataContext for the template's image and text. Its string form
        // becomes the UI Automation id.
        SiCButtonImageTextPair pair = new SiCButtonImageTextPair(index, imageKey, textKey);
        groupButton.DataContext = pair;
        AutomationProperties.SetAutomationId(groupButton, pair.ToString());
        // Binds Content to the localized string for textKey, so the label follows language changes
        // through SiCLanguageManager.
        SiCLanguageManager.BindDependencyProperty(textKey, groupButton, ContentControl.ContentProperty);
        // A 40-unit top margin sets the two administration buttons apart from the groups above
        // them.
        if (index == SiEGroupButton.AdministrationOptions || index == SiEGroupButton.AdministrationVirtualSeating)
        {
          groupButton.Margin = new Thickness(0.0, 40.0, 0.0, 0.0);
        }
        this.buttons.Add(groupButton);
        // The keyboard shortcut uses the same command object, so it goes through the same
        // CanDoGroupSelection check as a click.
        SiCShortcutManager.Instance.RegisterShortcut(groupButtonTypeDeepCopy, groupButton.Command);
        // Only admin and restoration sub-groups get this binding. CanDoGroupSelection leaves their
        // Visibility alone; a local value set there would replace the binding.
        if (groupModel != null)
        {
          Binding binding1 = new Binding("IsVisible");
          binding1.Source = groupModel;
          Binding binding = binding1;
          // Maps IsVisible true to Visible. Any other value, including false, becomes Collapsed.
          SiCEqualityToValueConverter valueConverter = new SiCEqualityToValueConverter();
          valueConverter.CompareValue = true;
          valueConverter.FalseValue = Visibility.Collapsed;
          valueConverter.TrueValue = Visibility.Visible;
          SiCEqualityToValueConverter toValueConverter = valueConverter;
          binding.Converter = toValueConverter;
          groupButton.SetBinding(UIElement.VisibilityProperty, binding);
        }
      }
      // Every list change funnels into ToolListItemsChanged, which tells the lists apart by
      // comparing the sender with each model's Items. SmileDesign, GroupBagelTools and the
      // design-mode lists get no handler, so their changes fire no transition.
      this.SidePanelToolAid.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(this.ToolListItemsChanged);
      this.SidePanelVirtualSeatingToolAid.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(this.ToolListItemsChanged);
      this.SidePanelAnalyzingTools.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(this.ToolListItemsChanged);
      this.SidePanelAcquisitionTools.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(this.ToolListItemsChanged);
      this.SidePanelBagelTools.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(this.ToolListItemsChanged);
      this.SidePanelModelOptions.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(this.ToolListItemsChanged);
      this.SidePanelRestorationMode.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(this.ToolListItemsChanged);
      this.SidePanelViewObjects.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(this.ToolListItemsChanged);
      this.SidePanelAcquisitionMode.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(this.ToolListItemsChanged);
      this.SidePanelAcquisitionOptions.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(this.ToolListItemsChanged);
      this.SidePanelReconstructionOptions.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(this.ToolListItemsChanged);
      this.SidePanelAcquisitionAddAreas.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(this.ToolListItemsChanged);
      this.SidePanelAcquisitionUnlock.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(this.ToolListItemsChanged);
      // Watches the view selection control so that hiding it clears the bubble.
      this.sidePanelViewSelection.ViewSelectionControl.PropertyChanged += new PropertyChangedEventHandler(this.ViewSelectionVisibilityChanged);
      this.SidePanelArticulator.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(this.ToolListItemsChanged);
      this.SidePanelSingleRestoration.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(this.ToolListItemsChanged);
      this.SidePanelBridgeRestoration.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(this.ToolListItemsChanged);
      this.SidePanelModelRestoration.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(this.ToolListItemsChanged);
      this.SidePanelGuideRestoration.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(this.ToolListItemsChanged);
      this.SidePanelAdministrationOptions.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(this.ToolListItemsChanged);
      this.SidePanelAdministrationVirtualSeating.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(this.ToolListItemsChanged);
      // Selection changes on the admin-style lists fire a transition of their own, separate from
      // changes to their items.
      this.SidePanelSingleRestoration.SelectedItems.CollectionChanged += new NotifyCollectionChangedEventHandler(this.AdminSelectedItemsChanged);
      this.SidePanelBridgeRestoration.SelectedItems.CollectionChanged += new NotifyCollectionChangedEventHandler(this.AdminSelectedItemsChanged);
      this.SidePanelModelRestoration.SelectedItems.CollectionChanged += new NotifyCollectionChangedEventHandler(this.AdminSelectedItemsChanged);
      this.SidePanelGuideRestoration.SelectedItems.CollectionChanged += new NotifyCollectionChangedEventHandler(this.AdminSelectedItemsChanged);
      this.SidePanelAdministrationOptions.SelectedItems.CollectionChanged += new NotifyCollectionChangedEventHandler(this.AdminSelectedItemsChanged);
      this.SidePanelAdministrationVirtualSeating.SelectedItems.CollectionChanged += new NotifyCollectionChangedEventHandler(this.AdminSelectedItemsChanged);
    }

    /// <summary>
    /// Fires SelectionChanged while at least one item is still selected and SelectionCleared once
    /// none is. Removing the last selected item leaves Count 0 and gives SelectionCleared. A sender
    /// of any other collection type is ignored.
    /// </summary>
    private void AdminSelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      ObservableCollection<FenraNo.SelectionList.SiISelectionListItem> selectedItems = sender as ObservableCollection<FenraNo.SelectionList.SiISelectionListItem>;

      if (selectedItems == null)
        return;

      SiCSidePanelStateMachine.DoTransition(selectedItems.Count > 0 ? SiCSidePanelStateMachine.SiESidePanelStateTransitions.SelectionChanged : SiCSidePanelStateMachine.SiESidePanelStateTransitions.SelectionCleared);
    }

    private void ViewSelectionVisibilityChanged(object sender, PropertyChangedEventArgs e)
    {
      // Acts only on the IsVisible property, and only when it has turned false; becoming visible
      // fires nothing. The control is read through SidePanelViewOptions, which is the same model
      // whose control raised the event.
      if (!(e.PropertyName == "IsVisible") || ((FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType>) this.SidePanelViewOptions.ViewSelectionControl).IsVisible)
        return;
      SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.BubbleListCleared);
    }

    /// <summary>
    /// Attaches the button collection on first access, so every consumer shares one source bound to
    /// the same buttons.
    /// </summary>
    public CollectionViewSource ButtonsViewSource
    {
      get
      {
        if (this.buttonsViewSource.Source == null)
          this.buttonsViewSource.Source = this.buttons;
        return this.buttonsViewSource;
      }
    }

    /// <summary>
    /// The setter raises PropertyChanged even when the value is unchanged.
    /// </summary>
    public bool IsBubbleAlwayDominant
    {
      get
      {
        return this.isBubbleAlwayDominant;
      }
      set
      {
        this.isBubbleAlwayDominant = value;
        this.OnPropertyChanged(new PropertyChangedEventArgs("IsBubbleAlwayDominant"));
      }
    }

    /// <summary>
    /// Returns null for a group missing from _dictGroupButtons. Callers such as CanDoGroupSelection
    /// check for that, but the bagel branches of BindBubbleTo use the result directly.
    /// </summary>
    private Button GetGroupButton(SiEGroupButton button)
    {
      if (_dictGroupButtons.ContainsKey(button))
      {
        return _dictGroupButtons[button];
      }

      return null;
    }

    /// <summary>
    /// Dispatches on the identity of the changed collection. Each branch casts the sender to an
    /// observable collection of selection-list items and picks a transition from its count. The
    /// first matching list wins, so the order of these checks matters.
    /// </summary>
    private void ToolListItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (sender == this.SidePanelToolAid.Items)
      {
        if (((ObservableCollection<FenraNo.SelectionList.SiISelectionListItem>) sender).Count == 0)
        {
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.ToolAidListCleared);
        }
        else
        {
          // A non-empty tool-aid list reports Filled later, posted at Render priority, so the
          // transition runs after the current change has finished. Each change while non-empty
          // posts another transition, and an emptied list reports Cleared at once.
          Application.Current.Dispatcher.BeginInvoke(() => SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.ToolAidListFilled), DispatcherPriority.Render, new object[0]);
        }
      }
      else if (sender == this.SidePanelVirtualSeatingToolAid.Items)
      {
        if (((ObservableCollection<FenraNo.SelectionList.SiISelectionListItem>) sender).Count == 0)
        {
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.RestorationModeBubbleCleared);
        }
        else
        {
          // The virtual-seating tool aid uses the restoration-bubble transitions. Its Filled
          // transition is deferred in the same way as the tool-aid list above.
          Application.Current.Dispatcher.BeginInvoke(() => SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.RestorationModeBubbleFilled), DispatcherPriority.Render, new object[0]);
        }
      }
      else if (sender == this.SidePanelRestorationMode.Items)
      {
        if (((ObservableCollection<FenraNo.SelectionList.SiISelectionListItem>) sender).Count == 0)
        {
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.RestorationModeBubbleCleared);
        }
        else
        {
          // This list reports Filled synchronously, with no dispatcher hop.
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.RestorationModeBubbleFilled);
        }
      }
      else if (sender == this.SidePanelSingleRestoration.Items)
      {
        if (((ObservableCollection<FenraNo.SelectionList.SiISelectionListItem>) sender).Count == 0)
        {
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.RestorationModeBubbleCleared);
        }
        else if (SidePanelSingleRestoration.SelectedItems.Count > 0)
        {
          ClickedTargetItem = VelleVan.Consts.SiESelectionTarget.eTarget_RestorationModeSingleList;
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.RestorationModeBubbleFilled);
        }
      }
      else if (sender == this.SidePanelBridgeRestoration.Items)
      {
        if (((ObservableCollection<FenraNo.SelectionList.SiISelectionListItem>) sender).Count == 0)
        {
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.RestorationModeBubbleCleared);
        }
        else if (SidePanelBridgeRestoration.SelectedItems.Count > 0)
        {
          ClickedTargetItem = VelleVan.Consts.SiESelectionTarget.eTarget_RestorationModeBridgeList;
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.RestorationModeBubbleFilled);
        }
      }
      else if (sender == this.SidePanelModelRestoration.Items)
      {
        if (((ObservableCollection<FenraNo.SelectionList.SiISelectionListItem>) sender).Count == 0)
        {
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.RestorationModeBubbleCleared);
        }
        else if (SidePanelModelRestoration.SelectedItems.Count > 0)
        {
          ClickedTargetItem = VelleVan.Consts.SiESelectionTarget.eTarget_RestorationModeModelList;
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.RestorationModeBubbleFilled);
        }
      }
      else if (sender == this.SidePanelGuideRestoration.Items)
      {
        if (((ObservableCollection<FenraNo.SelectionList.SiISelectionListItem>) sender).Count == 0)
        {
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.RestorationModeBubbleCleared);
        }
        else if (SidePanelGuideRestoration.SelectedItems.Count > 0)
        {
          ClickedTargetItem = VelleVan.Consts.SiESelectionTarget.eTarget_RestorationGuideList;
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.RestorationModeBubbleFilled);
        }
      }
      else if (sender == this.SidePanelAdministrationOptions.Items)
      {
        if (((ObservableCollection<FenraNo.SelectionList.SiISelectionListItem>) sender).Count == 0)
        {
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.RestorationModeBubbleCleared);
        }
        else if (SidePanelAdministrationOptions.Items.Count > 0)
        {
          ClickedTargetItem = VelleVan.Consts.SiESelectionTarget.eTarget_AdminernOptionsList;
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.RestorationModeBubbleFilled);
        }
      }
      else if (sender == this.SidePanelAdministrationVirtualSeating.Items)
      {
        if (((ObservableCollection<FenraNo.SelectionList.SiISelectionListItem>) sender).Count == 0)
        {
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.RestorationModeBubbleCleared);
        }
        else if (SidePanelAdministrationVirtualSeating.Items.Count > 0)
        {
          ClickedTargetItem = VelleVan.Consts.SiESelectionTarget.eTarget_AdminernVirtualSeatingList;
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.RestorationModeBubbleFilled);
        }
      }
      else
      {
        // Catches the other tool lists. Emptying the list the bubble currently shows fires
        // BubbleListCleared. The None transition then fires for every change here, empty or not.
        if (((ObservableCollection<FenraNo.SelectionList.SiISelectionListItem>) sender).Count == 0 && sender == this.ItemsView.Source)
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.BubbleListCleared);
        SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.None);
      }
    }

    /// <summary>
    /// Shared by both mouse-over properties. While dominance is on, every value is coerced to true.
    /// Setting false while dominant leaves the effective value true, so no change callback fires
    /// and MouseLeave never reaches the state machine.
    /// </summary>
    private static object IsMouseOverSidePanelCoerceCallback(DependencyObject d, object basevalue)
    {
      if (Instance.IsBubbleAlwayDominant)
      {
        return true;
      }

      return basevalue;
    }


    /// <summary>
    /// Default false. Changes run IsMouseOverSidePanelChanged after the dominance coercion.
    /// </summary>
    public static readonly DependencyProperty IsMouseOverSidePanelProperty = DependencyProperty.Register("IsMouseOverSidePanel", typeof(bool), typeof(SiCSidePanelManager), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(SiCSidePanelManager.IsMouseOverSidePanelChanged), new CoerceValueCallback(IsMouseOverSidePanelCoerceCallback)));
    /// <summary>
    /// Uses the same coerce callback as IsMouseOverSidePanel, so dominance holds the bubble hover
    /// state too.
    /// </summary>
    public static readonly DependencyProperty IsMouseOverBubbleProperty = DependencyProperty.Register("IsMouseOverBubble", typeof(bool), typeof(SiCSidePanelManager), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(SiCSidePanelManager.IsMouseOverBubbleChanged), new CoerceValueCallback(IsMouseOverSidePanelCoerceCallback)));
    /// <summary>
    /// Has no coercion. Its value usually comes from the one-way binding SetBubbleVisibleBinding
    /// installs, or from SetCurrentValue in DoGroupSelection.
    /// </summary>
    public static readonly DependencyProperty IsBubbleVisibleProperty = DependencyProperty.Register("IsBubbleVisible", typeof(bool), typeof(SiCSidePanelManager), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(SiCSidePanelManager.IsBubbleVisiblePropertyChanged)));


    public bool IsMouseOverSidePanel
    {
      get
      {
        return (bool) this.GetValue(SiCSidePanelManager.IsMouseOverSidePanelProperty);
      }
      set
      {
        this.SetValue(SiCSidePanelManager.IsMouseOverSidePanelProperty, value);
      }
    }

    /// <summary>
    /// Turns the effective hover value into MouseEnter when true and MouseLeave when false. Any
    /// object that is not this manager is ignored.
    /// </summary>
    private static void IsMouseOverSidePanelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      SiCSidePanelManager instance = d as SiCSidePanelManager;
      if (instance == null)
        return;
      if (e.OldValue != e.NewValue)
      {
        if ((bool) e.NewValue)
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.MouseEnter);
        else
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.MouseLeave);
      }
    }

    /// <summary>
    /// Same mapping as for the side panel, using the bubble-specific MouseEnterBubble and
    /// MouseLeaveBubble transitions.
    /// </summary>
    private static void IsMouseOverBubbleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      SiCSidePanelManager instance = d as SiCSidePanelManager;
      if (instance == null)
        return;
      if (e.OldValue != e.NewValue)
      {
        if ((bool) e.NewValue)
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.MouseEnterBubble);
        else
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.MouseLeaveBubble);
      }
    }

    public bool IsMouseOverBubble
    {
      get
      {
        return (bool) this.GetValue(SiCSidePanelManager.IsMouseOverBubbleProperty);
      }
      set
      {
        this.SetValue(SiCSidePanelManager.IsMouseOverBubbleProperty, value);
      }
    }

    /// <summary>
    /// Returns the group model's IsEnabled, or false for a group without a case. It also sets the
    /// button's Visibility for most groups. If the bubble is anchored to this button and the group
    /// is disabled, it fires BubbleListCleared. AnalyzingTools visible with three items shows its
    /// button; the same model with zero items collapses it.
    /// </summary>
    public bool CanDoGroupSelection(SiEGroupButton buttonType)
    {
      bool isGroupEnabled = false;
      switch (buttonType)
      {
        case SiEGroupButton.ViewOptions:
          isGroupEnabled = this.SidePanelViewOptions.ViewSelectionControl.IsEnabled;
          break;
        case SiEGroupButton.ViewObjects:
          isGroupEnabled = this.SidePanelViewObjects.IsEnabled;
          break;
        case SiEGroupButton.AnalyzingTools:
          isGroupEnabled = this.SidePanelAnalyzingTools.IsEnabled;
          break;
        case SiEGroupButton.AcquisitionTools:
          isGroupEnabled = this.SidePanelAcquisitionTools.IsEnabled;
          break;
        case SiEGroupButton.ModelOptions:
          isGroupEnabled = this.SidePanelModelOptions.IsEnabled;
          break;
        case SiEGroupButton.BagelTools:
          isGroupEnabled = this.SidePanelBagelTools.IsEnabled;
          break;
        case SiEGroupButton.RestorationMode:
          isGroupEnabled = this.SidePanelRestorationMode.IsEnabled;
          break;
        case SiEGroupButton.RestorationModeSingle:
          isGroupEnabled = this.SidePanelSingleRestoration.IsEnabled;
          break;
        case SiEGroupButton.RestorationModeBridge:
          isGroupEnabled = this.SidePanelBridgeRestoration.IsEnabled;
          break;
        case SiEGroupButton.RestorationModeModel:
          isGroupEnabled = this.SidePanelModelRestoration.IsEnabled;
          break;
        case SiEGroupButton.AdministrationOptions:
          isGroupEnabled = this.SidePanelAdministrationOptions.IsEnabled;
          break;
        case SiEGroupButton.AdministrationVirtualSeating:
          isGroupEnabled = this.SidePanelAdministrationVirtualSeating.IsEnabled;
          break;
        case SiEGroupButton.AcquisitionMode:
          isGroupEnabled = this.SidePanelAcquisitionMode.IsEnabled;
          break;
        case SiEGroupButton.AcquisitionOptions:
          isGroupEnabled = this.SidePanelAcquisitionOptions.IsEnabled;
          break;
        case SiEGroupButton.ReconstructionOptions:
          isGroupEnabled = this.SidePanelReconstructionOptions.IsEnabled;
          break;
        case SiEGroupButton.AcquisitionAddAreas:
          isGroupEnabled = this.SidePanelAcquisitionAddAreas.IsEnabled;
          break;
        case SiEGroupButton.AcquisitionUnlock:
          isGroupEnabled = this.SidePanelAcquisitionUnlock.IsEnabled;
          break;
        case SiEGroupButton.Articulator:
          isGroupEnabled = this.SidePanelArticulator.IsEnabled;
          break;
        case SiEGroupButton.SmileDesign:
          isGroupEnabled = this.SidePanelSmileDesign.IsEnabled;
          break;
        case SiEGroupButton.RestorationGuide:
          isGroupEnabled = this.SidePanelGuideRestoration.IsEnabled;
          break;
      }
      Button groupButton = this.GetGroupButton(buttonType);
      if (groupButton != null)
      {
        // Left null for admin and restoration sub-groups, so the visibility binding from the
        // constructor keeps control of those buttons.
        bool? valueToSet = new bool?();
        switch (buttonType)
        {
          case SiEGroupButton.ViewOptions:
            valueToSet = new bool?(((FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType>) this.SidePanelViewOptions.ViewSelectionControl).IsVisible);
            break;
          case SiEGroupButton.ViewObjects:
            valueToSet = new bool?(this.setGroupVisibility(this.SidePanelViewObjects));
            break;
          case SiEGroupButton.AnalyzingTools:
            valueToSet = new bool?(this.setGroupVisibility(this.SidePanelAnalyzingTools));
            break;
          case SiEGroupButton.AcquisitionTools:
            valueToSet = new bool?(this.setGroupVisibility(this.SidePanelAcquisitionTools));
            break;
          case SiEGroupButton.ModelOptions:
            valueToSet = new bool?(this.setGroupVisibility(this.SidePanelModelOptions));
            break;
          // The bagel button is shown if either the bagel list or the tool-aid list is visible and
          // has items. The tool-aid list can appear under this same button through BindBubbleTo's
          // fallback.
          case SiEGroupButton.BagelTools:
            if (this.SidePanelBagelTools.Items.Count > 0 && this.SidePanelBagelTools.IsVisible)
            {
              valueToSet = new bool?(true);
              break;
            }
            if (this.SidePanelToolAid.Items.Count > 0 && this.SidePanelToolAid.IsVisible)
            {
              valueToSet = new bool?(true);
              break;
            }
            valueToSet = new bool?(false);
            break;
          case SiEGroupButton.RestorationMode:
            valueToSet = new bool?(this.SidePanelRestorationMode.Items.Count > 0 && this.SidePanelRestorationMode.IsVisible);
            break;
          case SiEGroupButton.AcquisitionMode:
            valueToSet = new bool?(this.setGroupVisibility(this.SidePanelAcquisitionMode));
            break;
          case SiEGroupButton.AcquisitionOptions:
            valueToSet = new bool?(this.setGroupVisibility(this.SidePanelAcquisitionOptions));
            break;
          case SiEGroupButton.ReconstructionOptions:
            valueToSet = new bool?(this.setGroupVisibility(this.SidePanelReconstructionOptions));
            break;
          case SiEGroupButton.AcquisitionAddAreas:
            valueToSet = new bool?(this.setGroupVisibility(this.SidePanelAcquisitionAddAreas));
            break;
          case SiEGroupButton.AcquisitionUnlock:
            valueToSet = new bool?(this.setGroupVisibility(this.SidePanelAcquisitionUnlock));
            break;
          case SiEGroupButton.Articulator:
            valueToSet = new bool?(this.setGroupVisibility(this.sidePanelArticulator));
            break;
          case SiEGroupButton.SmileDesign:
            valueToSet = new bool?(this.setGroupVisibility(this.sidePanelSmileDesign));
            break;
          case SiEGroupButton.AdministrationOptions:
          case SiEGroupButton.AdministrationVirtualSeating:
            break;
        }
        if (valueToSet.HasValue)
          groupButton.Visibility = valueToSet.Value ? Visibility.Visible : Visibility.Collapsed;
        // Compares with the anchored element by reference. Only the group that owns the bubble can
        // clear it here.
        if (object.Equals(this.BubbleNupsyTarget, groupButton) && !isGroupEnabled)
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.BubbleListCleared);
      }
      return isGroupEnabled;
    }

    /// <summary>
    /// True only when the model is visible and has at least one item. A visible but empty group
    /// therefore hides its button.
    /// </summary>
    private bool setGroupVisibility(SiCSidePanelToolListModel SidePanel)
    {
      if (SidePanel.IsVisible && SidePanel.Items.Count > 0)
        return true;
      return false;
    }

    /// <summary>
    /// Maps the group to its selection target. For the six admin-style groups it also sends a
    /// selection-list message naming the list and its tool-aid function, on every click, including
    /// one that deselects. Clicking AnalyzingTools sets eTarget_AnalyzingOptionsList and fires
    /// GroupButtonClicked; clicking it again fires ActiveGroupButtonClicked and resets the target
    /// to eTarget_Invalid.
    /// </summary>
    public void DoGroupSelection(SiEGroupButton groupButton)
    {
      VelleVan.Consts.SiESelectionTarget siESelectionTarget = VelleVan.Consts.SiESelectionTarget.eTarget_Invalid;
      switch (groupButton)
      {
        case SiEGroupButton.ViewObjects:
          siESelectionTarget = VelleVan.Consts.SiESelectionTarget.eTarget_ViewObjectsList;
          break;
        case SiEGroupButton.ViewOptions:
          siESelectionTarget = VelleVan.Consts.SiESelectionTarget.eTarget_ViewOptionsList;
          break;
        case SiEGroupButton.AnalyzingTools:
          siESelectionTarget = VelleVan.Consts.SiESelectionTarget.eTarget_AnalyzingOptionsList;
          break;
        case SiEGroupButton.AcquisitionTools:
          siESelectionTarget = VelleVan.Consts.SiESelectionTarget.eTarget_AcquisitionToolsList;
          break;
        case SiEGroupButton.ModelOptions:
          siESelectionTarget = VelleVan.Consts.SiESelectionTarget.eTarget_ModelingOptionsList;
          break;
        case SiEGroupButton.BagelTools:
          siESelectionTarget = VelleVan.Consts.SiESelectionTarget.eTarget_BagelToolsList;
          break;
        case SiEGroupButton.RestorationMode:
          siESelectionTarget = VelleVan.Consts.SiESelectionTarget.eTarget_RestorationMode;
          break;
        case SiEGroupButton.AcquisitionMode:
          siESelectionTarget = VelleVan.Consts.SiESelectionTarget.eTarget_AcquisitionMode;
          break;
        case SiEGroupButton.AcquisitionOptions:
          siESelectionTarget = VelleVan.Consts.SiESelectionTarget.eTarget_AcquisitionOptions;
          break;
        case SiEGroupButton.ReconstructionOptions:
          siESelectionTarget = VelleVan.Consts.SiESelectionTarget.eTarget_ReconstructionOptions;
          break;
        case SiEGroupButton.AcquisitionAddAreas:
          siESelectionTarget = VelleVan.Consts.SiESelectionTarget.eTarget_AcquisitionAddAreas;
          break;
        case SiEGroupButton.AcquisitionUnlock:
          siESelectionTarget = VelleVan.Consts.SiESelectionTarget.eTarget_AcquisitionUnlock;
          break;
        case SiEGroupButton.Articulator:
          siESelectionTarget = VelleVan.Consts.SiESelectionTarget.eTarget_ArticulatorMode;
          break;
        case SiEGroupButton.SmileDesign:
          siESelectionTarget = VelleVan.Consts.SiESelectionTarget.eTarget_DentalWings;
          break;
        case SiEGroupButton.RestorationModeSingle:
          siESelectionTarget = VelleVan.Consts.SiESelectionTarget.eTarget_RestorationModeSingleList;
          VelleVan.Consts.SiSMessageWFASelectionListData data1 = new VelleVan.Consts.SiSMessageWFASelectionListData();
          data1.selectionListKey = new VelleVan.Consts.SiCSelectionListKey(VelleVan.Consts.SiESelectionTarget.eTarget_RestorationModeSingleList);
          VelleVan.Consts.SiSToolAidAdminItemInfo toolAidAdminItemInfo1 = new VelleVan.Consts.SiSToolAidAdminItemInfo();
          toolAidAdminItemInfo1.m_eToolAidFunction = VelleVan.Consts.SiEToolAidFunction.eTAF_RestorationModeSingle;
          data1.m_ToolAidAdminItemInfo = toolAidAdminItemInfo1;
          SiCSelectionListManager.Instance.Send(data1);
          break;
        case SiEGroupButton.RestorationModeBridge:
          siESelectionTarget = VelleVan.Consts.SiESelectionTarget.eTarget_RestorationModeBridgeList;
          VelleVan.Consts.SiSMessageWFASelectionListData data2 = new VelleVan.Consts.SiSMessageWFASelectionListData();
          data2.selectionListKey = new VelleVan.Consts.SiCSelectionListKey(VelleVan.Consts.SiESelectionTarget.eTarget_RestorationModeBridgeList);
          VelleVan.Consts.SiSToolAidAdminItemInfo toolAidAdminItemInfo2 = new VelleVan.Consts.SiSToolAidAdminItemInfo();
          toolAidAdminItemInfo2.m_eToolAidFunction = VelleVan.Consts.SiEToolAidFunction.eTAF_RestorationModeBridge;
          data2.m_ToolAidAdminItemInfo = toolAidAdminItemInfo2;
          SiCSelectionListManager.Instance.Send(data2);
          break;
        case SiEGroupButton.RestorationModeModel:
          siESelectionTarget = VelleVan.Consts.SiESelectionTarget.eTarget_RestorationModeModelList;
          VelleVan.Consts.SiSMessageWFASelectionListData data3 = new VelleVan.Consts.SiSMessageWFASelectionListData();
          data3.selectionListKey = new VelleVan.Consts.SiCSelectionListKey(VelleVan.Consts.SiESelectionTarget.eTarget_RestorationModeModelList);
          VelleVan.Consts.SiSToolAidAdminItemInfo toolAidAdminItemInfo3 = new VelleVan.Consts.SiSToolAidAdminItemInfo();
          toolAidAdminItemInfo3.m_eToolAidFunction = VelleVan.Consts.SiEToolAidFunction.eTAF_RestorationModeModel;
          data3.m_ToolAidAdminItemInfo = toolAidAdminItemInfo3;
          SiCSelectionListManager.Instance.Send(data3);
          break;
        case SiEGroupButton.RestorationGuide:
          siESelectionTarget = VelleVan.Consts.SiESelectionTarget.eTarget_RestorationGuideList;
          VelleVan.Consts.SiSMessageWFASelectionListData data4 = new VelleVan.Consts.SiSMessageWFASelectionListData();
          data4.selectionListKey = new VelleVan.Consts.SiCSelectionListKey(VelleVan.Consts.SiESelectionTarget.eTarget_RestorationGuideList);
          VelleVan.Consts.SiSToolAidAdminItemInfo toolAidAdminItemInfo4 = new VelleVan.Consts.SiSToolAidAdminItemInfo();
          toolAidAdminItemInfo4.m_eToolAidFunction = VelleVan.Consts.SiEToolAidFunction.eTAF_RestorationGuide;
          data4.m_ToolAidAdminItemInfo = toolAidAdminItemInfo4;
          SiCSelectionListManager.Instance.Send(data4);
          break;
        case SiEGroupButton.AdministrationOptions:
          siESelectionTarget = VelleVan.Consts.SiESelectionTarget.eTarget_AdminernOptionsList;
          VelleVan.Consts.SiSMessageWFASelectionListData data5 = new VelleVan.Consts.SiSMessageWFASelectionListData();
          data5.selectionListKey = new VelleVan.Consts.SiCSelectionListKey(VelleVan.Consts.SiESelectionTarget.eTarget_AdminernOptionsList);
          VelleVan.Consts.SiSToolAidAdminItemInfo toolAidAdminItemInfo5 = new VelleVan.Consts.SiSToolAidAdminItemInfo();
          toolAidAdminItemInfo5.m_eToolAidFunction = VelleVan.Consts.SiEToolAidFunction.eTAF_AdminOptions;
          data5.m_ToolAidAdminItemInfo = toolAidAdminItemInfo5;
          SiCSelectionListManager.Instance.Send(data5);
          break;
        case SiEGroupButton.AdministrationVirtualSeating:
          siESelectionTarget = VelleVan.Consts.SiESelectionTarget.eTarget_AdminernVirtualSeatingList;
          VelleVan.Consts.SiSMessageWFASelectionListData data6 = new VelleVan.Consts.SiSMessageWFASelectionListData();
          data6.selectionListKey = new VelleVan.Consts.SiCSelectionListKey(VelleVan.Consts.SiESelectionTarget.eTarget_AdminernVirtualSeatingList);
          VelleVan.Consts.SiSToolAidAdminItemInfo toolAidAdminItemInfo6 = new VelleVan.Consts.SiSToolAidAdminItemInfo();
          toolAidAdminItemInfo6.m_eToolAidFunction = VelleVan.Consts.SiEToolAidFunction.eTAF_AdminVirtualSeating;
          data6.m_ToolAidAdminItemInfo = toolAidAdminItemInfo6;
          SiCSelectionListManager.Instance.Send(data6);
          break;
      }
      // A different target counts as a new selection. An unmapped group gives eTarget_Invalid, so
      // while no group is active such a click takes the active-button path.
      if (this.TargetGroupButton != siESelectionTarget)
      {
        this.TargetGroupButton = siESelectionTarget;
        // The bagel group picks one of two transitions depending on whether any bagel tools exist.
        if (siESelectionTarget == VelleVan.Consts.SiESelectionTarget.eTarget_BagelToolsList)
        {
          if (this.SidePanelBagelTools.Items.Count == 0)
            SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.BagelGroupButtonClickedWithoutBagelTools);
          else
            SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.BagelGroupButtonClicked);
        }
        else
        {
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.GroupButtonClicked);
          // BindBubbleTo does not bind IsBubbleVisible for these three groups. They are shown here
          // with SetCurrentValue, which keeps any existing binding on the property in place.
          switch (groupButton)
          {
            case SiEGroupButton.ViewOptions:
            case SiEGroupButton.Articulator:
            case SiEGroupButton.SmileDesign:
              this.SetCurrentValue(SiCSidePanelManager.IsBubbleVisibleProperty, true);
              break;
          }
        }
      }
      else
      {
        // A repeat click fires ActiveGroupButtonClicked and drops the target, so the following
        // click on that group counts as a fresh selection.
        SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.ActiveGroupButtonClicked);
        this.TargetGroupButton = VelleVan.Consts.SiESelectionTarget.eTarget_Invalid;
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Copies the handler to a local first, so a subscriber removed between the null check and the
    /// call cannot cause a null invocation.
    /// </summary>
    public void OnPropertyChanged(PropertyChangedEventArgs e)
    {
      PropertyChangedEventHandler changedEventHandler = this.PropertyChanged;
      if (changedEventHandler == null)
        return;
      changedEventHandler(this, e);
    }

    /// <summary>
    /// Same object as SidePanelViewSelection. CanDoGroupSelection and BindBubbleTo read the view
    /// options through this name.
    /// </summary>
    public SiCSidePanelViewSelectionWrapperModel SidePanelViewOptions
    {
      get
      {
        return this.sidePanelViewSelection;
      }
    }

    /// <summary>
    /// Written by BindBubbleTo whenever it resolves a button. The setter notifies even when the
    /// same button is set again.
    /// </summary>
    public UIElement BubbleNupsyTarget
    {
      get
      {
        return this.bubbleNupsyTarget;
      }
      set
      {
        this.bubbleNupsyTarget =  value;
        this.OnPropertyChanged(new PropertyChangedEventArgs("BubbleNupsyTarget"));
      }
    }

    public SiCSidePanelToolAidAdminListModel SidePanelSingleRestoration
    {
      get
      {
        return this.sidePanelSingleRestoration;
      }
    }

    public SiCSidePanelToolAidAdminListModel SidePanelSingleRestorationDesignMode
    {
      get
      {
        return this.sidePanelSingleRestorationDesignMode;
      }
    }

    public SiCSidePanelToolAidAdminListModel SidePanelBridgeRestoration
    {
      get
      {
        return this.sidePanelBridgeRestoration;
      }
    }

    public SiCSidePanelToolAidAdminListModel SidePanelBridgeRestorationDesignMode
    {
      get
      {
        return this.sidePanelBridgeRestorationDesignMode;
      }
    }

    public SiCSidePanelToolAidAdminListModel SidePanelModelRestoration
    {
      get
      {
        return this.sidePanelModelRestoration;
      }
    }

    public SiCSidePanelToolAidAdminListModel SidePanelGuideRestoration
    {
      get
      {
        return this.sidePanelGuideRestoration;
      }
    }

    public SiCSidePanelToolAidAdminListModel SidePanelAdministrationOptions
    {
      get
      {
        return this.sidePanelAdministrationOptions;
      }
    }

    public SiCSidePanelBagelItemListModel SidePanelAdministrationVirtualSeating
    {
      get
      {
        return this.sidePanelAdministrationVirtualSeating;
      }
    }

    public SiCSidePanelViewSelectionWrapperModel SidePanelViewSelection
    {
      get
      {
        return this.sidePanelViewSelection;
      }
    }

    /// <summary>
    /// Internal accessors for the per-group models. They are read by CanDoGroupSelection,
    /// BindBubbleTo and the list-change handlers.
    /// </summary>
    internal SiCSidePanelToolListModel SidePanelViewObjects
    {
      get
      {
        return this.sidePanelViewObjects;
      }
    }

    internal SiCSidePanelToolListModel SidePanelAnalyzingTools
    {
      get
      {
        return this.sidePanelAnalyzingTools;
      }
    }

    internal SiCSidePanelToolListModel SidePanelAcquisitionTools
    {
      get
      {
        return this.sidePanelAcquisitionTools;
      }
    }

    internal SiCSidePanelToolListModel SidePanelAcquisitionMode
    {
      get
      {
        return this.sidePanelAcquisitionMode;
      }
    }

    internal SiCSidePanelToolListModel SidePanelAcquisitionOptions
    {
      get
      {
        return this.sidePanelAcquisitionOptions;
      }
    }

    internal SiCSidePanelToolListModel SidePanelReconstructionOptions
    {
      get
      {
        return this.sidePanelReconstructionOptions;
      }
    }

    internal SiCSidePanelToolListModel SidePanelAcquisitionAddAreas
    {
      get
      {
        return this.sidePanelAcquisitionAddAreas;
      }
    }

    internal SiCSidePanelToolListModel SidePanelAcquisitionUnlock
    {
      get
      {
        return this.sidePanelAcquisitionUnlock;
      }
    }

    internal SiCSidePanelToolListModel SidePanelModelOptions
    {
      get
      {
        return this.sidePanelModelOptions;
      }
    }

    internal SiCSidePanelBagelItemListModel SidePanelBagelTools
    {
      get
      {
        return this.sidePanelBagelTools;
      }
    }

    internal SiCSidePanelToolListModel SidePanelGroupBagelTools
    {
      get
      {
        return this.sidePanelGroupBagelTools;
      }
    }

    public SiCSidePanelToolAidListModel SidePanelVirtualSeatingToolAid
    {
      get
      {
        return this.sidePanelVirtualSeatingToolAid;
      }
    }

    public SiCSidePanelToolAidListModel SidePanelToolAid
    {
      get
      {
        return this.sidePanelToolAid;
      }
    }

    internal SiCSidePanelToolAidListModel SidePanelRestorationMode
    {
      get
      {
        return this.sidePanelRestorationMode;
      }
    }

    internal SiCSidePanelToolListModel SidePanelArticulator
    {
      get
      {
        return this.sidePanelArticulator;
      }
    }

    internal SiCSidePanelToolListModel SidePanelSmileDesign
    {
      get
      {
        return this.sidePanelSmileDesign;
      }
    }

    /// <summary>
    /// Only BindBubbleTo writes it, through the private setter. Each write raises PropertyChanged
    /// so the bubble rebinds to the new view.
    /// </summary>
    public CollectionViewSource ItemsView
    {
      get
      {
        return this.itemsViewSource;
      }
      private set
      {
        this.itemsViewSource = value;
        this.OnPropertyChanged(new PropertyChangedEventArgs("ItemsView"));
      }
    }

    /// <summary>
    /// Set to null for every target except the single and bridge restoration lists.
    /// </summary>
    public CollectionViewSource DesignModeView
    {
      get
      {
        return this.designModeViewSource;
      }
      private set
      {
        this.designModeViewSource = value;
        this.OnPropertyChanged(new PropertyChangedEventArgs("DesignModeView"));
      }
    }

    /// <summary>
    /// Stored and announced only; nothing in this class reads it.
    /// </summary>
    public bool IsDesignModeVisible
    {
      get
      {
        return this.isDesignModeVisible;
      }
      set
      {
        this.isDesignModeVisible = value;
        this.OnPropertyChanged(new PropertyChangedEventArgs("IsDesignModeVisible"));
      }
    }

    /// <summary>
    /// Acts only when the new value is false. Hiding the bubble clears TargetGroupButton, so the
    /// next click on the same group counts as new. It also resets ClickedTargetItem to invalid,
    /// which raises PropertyChanged but fires no transition.
    /// </summary>
    private static void IsBubbleVisiblePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (!(e.NewValue is bool) || (bool) e.NewValue)
        return;
      ((SiCSidePanelManager) d).TargetGroupButton = VelleVan.Consts.SiESelectionTarget.eTarget_Invalid;
      ((SiCSidePanelManager) d).ClickedTargetItem = VelleVan.Consts.SiESelectionTarget.eTarget_Invalid;
    }

    /// <summary>
    /// Setting this through SetValue stores a local value, which replaces the one-way binding
    /// installed by SetBubbleVisibleBinding.
    /// </summary>
    public bool IsBubbleVisible
    {
      get
      {
        return (bool) this.GetValue(SiCSidePanelManager.IsBubbleVisibleProperty);
      }
      set
      {
        this.SetValue(SiCSidePanelManager.IsBubbleVisibleProperty, value);
      }
    }

    /// <summary>
    /// Always false while a restoration or admin target is active. Otherwise it is true only if the
    /// raw flag is set, a tool-aid function is selected and the tool-aid list has non-collapsing
    /// items. Setting true while the target is eTarget_RestorationMode still reads false.
    /// </summary>
    public bool IsToolAidCollapsed
    {
      get
      {
        if (this.TargetGroupButton == VelleVan.Consts.SiESelectionTarget.eTarget_RestorationMode || this.TargetGroupButton == VelleVan.Consts.SiESelectionTarget.eTarget_RestorationModeSingleList 
          || this.TargetGroupButton == VelleVan.Consts.SiESelectionTarget.eTarget_RestorationModeBridgeList || this.TargetGroupButton == VelleVan.Consts.SiESelectionTarget.eTarget_RestorationModeModelList
          || this.TargetGroupButton == VelleVan.Consts.SiESelectionTarget.eTarget_AdminernOptionsList || this.TargetGroupButton == VelleVan.Consts.SiESelectionTarget.eTarget_AdminernVirtualSeatingList || this.TargetGroupButton == VelleVan.Consts.SiESelectionTarget.eTarget_RestorationGuideList)
          return false;
        return this.isToolAidCollapsed && this.SidePanelToolAid.SelectedToolAidFunction != VelleVan.Consts.SiEToolAidFunction.eTAF_Invalid && this.SidePanelToolAid.NonCollapsingItems.Count != 0;
      }
      set
      {
        this.isToolAidCollapsed = value;
        this.OnPropertyChanged(new PropertyChangedEventArgs("IsToolAidCollapsed"));
      }
    }

    /// <summary>
    /// Rebinds the bubble to the group DoGroupSelection last recorded.
    /// </summary>
    public void BindBubbleTo()
    {
      this.BindBubbleTo(this.TargetGroupButton);
    }

    /// <summary>
    /// Holds no notification and defaults to the enum's default value. DoGroupSelection writes it,
    /// and IsBubbleVisiblePropertyChanged resets it.
    /// </summary>
    public VelleVan.Consts.SiESelectionTarget TargetGroupButton
    {
      get;set;
    }


    /// <summary>
    /// Resolves the target, then picks the anchor button, ItemsView, DesignModeView and the model
    /// IsBubbleVisible follows. It finally updates the button visual states and announces
    /// IsToolAidCollapsed, which depends on the target. A target with no case leaves everything
    /// unchanged apart from that notification.
    /// </summary>
    public void BindBubbleTo(VelleVan.Consts.SiESelectionTarget listTarget)
    {
      Button button = null;
      // eTarget_RestorationMode resolves to the first non-empty sub-list in this order: guide,
      // admin options, admin virtual seating, virtual-seating tool aid, bridge, single, model.
      // Guide, bridge, single and model also need a selection. With both admin lists empty and two
      // virtual-seating tool-aid items, it becomes eTarget_VirtualSeatingToolAidList. If nothing
      // matches, it stays eTarget_RestorationMode.
      if (listTarget == VelleVan.Consts.SiESelectionTarget.eTarget_RestorationMode)
      {
        if (this.SidePanelGuideRestoration.Items.Count > 0 && this.SidePanelGuideRestoration.SelectedItems.Count > 0)
          listTarget = VelleVan.Consts.SiESelectionTarget.eTarget_RestorationGuideList;
        else if (this.SidePanelAdministrationOptions.Items.Count > 0)
          listTarget = VelleVan.Consts.SiESelectionTarget.eTarget_AdminernOptionsList;
        else if (this.SidePanelAdministrationVirtualSeating.Items.Count > 0)
          listTarget = VelleVan.Consts.SiESelectionTarget.eTarget_AdminernVirtualSeatingList;
        else if (this.sidePanelVirtualSeatingToolAid.Items.Count > 0)
          listTarget = VelleVan.Consts.SiESelectionTarget.eTarget_VirtualSeatingToolAidList;
        else if (this.SidePanelBridgeRestoration.Items.Count > 0 && this.SidePanelBridgeRestoration.SelectedItems.Count > 0)
          listTarget = VelleVan.Consts.SiESelectionTarget.eTarget_RestorationModeBridgeList;
        else if (this.SidePanelSingleRestoration.Items.Count > 0 && this.SidePanelSingleRestoration.SelectedItems.Count > 0)
          listTarget = VelleVan.Consts.SiESelectionTarget.eTarget_RestorationModeSingleList;
        else if (this.SidePanelModelRestoration.Items.Count > 0 && this.SidePanelModelRestoration.SelectedItems.Count > 0)
          listTarget = VelleVan.Consts.SiESelectionTarget.eTarget_RestorationModeModelList;
      }
      // An empty admin virtual-seating list falls back to the virtual-seating tool aid, which uses
      // the same group button.
      if (listTarget == VelleVan.Consts.SiESelectionTarget.eTarget_AdminernVirtualSeatingList && this.SidePanelAdministrationVirtualSeating.Items.Count == 0)
        listTarget = VelleVan.Consts.SiESelectionTarget.eTarget_VirtualSeatingToolAidList;
      // An empty bagel list falls back to the tool-aid list, shown under the bagel button.
      if (listTarget == VelleVan.Consts.SiESelectionTarget.eTarget_BagelToolsList && this.SidePanelBagelTools.Items.Count == 0)
        listTarget = VelleVan.Consts.SiESelectionTarget.eTarget_ModelingToolsList;
      switch (listTarget)
      {
        case VelleVan.Consts.SiESelectionTarget.eTarget_VirtualSeatingToolAidList:
          this.selectedGroupButton = SiEGroupButton.AdministrationVirtualSeating;
          button = this.GetGroupButton(SiEGroupButton.AdministrationVirtualSeating);
          // The collapsed view is used only when collapsing is in effect and some items stay
          // visible. The IsToolAidCollapsed check itself looks at the main tool-aid list, not this
          // one.
          if (this.IsToolAidCollapsed)
          {
            if (this.sidePanelVirtualSeatingToolAid.NonCollapsingItems.Count > 0)
              this.ItemsView = this.sidePanelVirtualSeatingToolAid.CollapsedItemsViewSource;
            else
              this.ItemsView = this.sidePanelVirtualSeatingToolAid.ItemsViewSource;
          }
          else
            this.ItemsView = this.sidePanelVirtualSeatingToolAid.ItemsViewSource;
          this.SetBubbleVisibleBinding(this.SidePanelVirtualSeatingToolAid);
          this.DesignModeView = null;
          break;
        case VelleVan.Consts.SiESelectionTarget.eTarget_ModelingToolsList:
          button = this.GetGroupButton(SiEGroupButton.BagelTools);
          // Resets the bagel button to its "nothing" icon and text while it shows the tool-aid
          // list.
          SiCButtonImageTextPair dataContext1 = new SiCButtonImageTextPair(SiEGroupButton.BagelTools, "IDI_eBIT_ToolNothing45", "IDS_eBIT_ToolNothing");
          button.DataContext = dataContext1;
          if (this.IsToolAidCollapsed)
          {
            if (this.sidePanelToolAid.NonCollapsingItems.Count > 0)
              this.ItemsView = this.sidePanelToolAid.CollapsedItemsViewSource;
            else
              this.ItemsView = this.sidePanelToolAid.ItemsViewSource;
          }
          else
            this.ItemsView = this.sidePanelToolAid.ItemsViewSource;
          this.SetBubbleVisibleBinding(this.SidePanelToolAid);
          this.DesignModeView = null;
          break;
        case VelleVan.Consts.SiESelectionTarget.eTarget_RestorationModeSingleList:
          button = this.GetGroupButton(SiEGroupButton.RestorationModeSingle);
          // The single and bridge targets also expose their design-mode list. Every other branch
          // sets DesignModeView to null.
          this.DesignModeView = this.SidePanelSingleRestorationDesignMode.ItemsViewSource;
          this.ItemsView = this.SidePanelSingleRestoration.ItemsViewSource;
          this.SetBubbleVisibleBinding(this.SidePanelSingleRestoration);
          this.selectedGroupButton = SiEGroupButton.RestorationModeSingle;
          break;
        case VelleVan.Consts.SiESelectionTarget.eTarget_RestorationModeBridgeList:
          button = this.GetGroupButton(SiEGroupButton.RestorationModeBridge);
          this.DesignModeView = this.SidePanelBridgeRestorationDesignMode.ItemsViewSource;
          this.ItemsView = this.SidePanelBridgeRestoration.ItemsViewSource;
          this.SetBubbleVisibleBinding(this.SidePanelBridgeRestoration);
          this.selectedGroupButton = SiEGroupButton.RestorationModeBridge;
          break;
        case VelleVan.Consts.SiESelectionTarget.eTarget_RestorationModeModelList:
          button = this.GetGroupButton(SiEGroupButton.RestorationModeModel);
          this.SetBubbleVisibleBinding(this.SidePanelModelRestoration);
          this.DesignModeView = null;
          this.ItemsView = this.SidePanelModelRestoration.ItemsViewSource;
          this.selectedGroupButton = SiEGroupButton.RestorationModeModel;
          break;
        case VelleVan.Consts.SiESelectionTarget.eTarget_RestorationGuideList:
          button = this.GetGroupButton(SiEGroupButton.RestorationGuide);
          this.SetBubbleVisibleBinding(this.SidePanelGuideRestoration);
          this.DesignModeView = null;
          this.ItemsView = this.SidePanelGuideRestoration.ItemsViewSource;
          this.selectedGroupButton = SiEGroupButton.RestorationGuide;
          break;
        case VelleVan.Consts.SiESelectionTarget.eTarget_AdminernOptionsList:
          button = this.GetGroupButton(SiEGroupButton.AdministrationOptions);
          this.SetBubbleVisibleBinding(this.SidePanelAdministrationOptions);
          this.DesignModeView = null;
          this.ItemsView = this.SidePanelAdministrationOptions.ItemsViewSource;
          this.selectedGroupButton = SiEGroupButton.AdministrationOptions;
          break;
        case VelleVan.Consts.SiESelectionTarget.eTarget_AdminernVirtualSeatingList:
          button = this.GetGroupButton(SiEGroupButton.AdministrationVirtualSeating);
          this.SetBubbleVisibleBinding(this.SidePanelAdministrationVirtualSeating);
          this.DesignModeView = null;
          this.ItemsView = this.SidePanelAdministrationVirtualSeating.ItemsViewSource;
          this.selectedGroupButton = SiEGroupButton.AdministrationVirtualSeating;
          break;
        // Reached only when the resolution above found no sub-list. The button and view change
        // only if the restoration-mode list has items and a selection; otherwise ItemsView keeps
        // its previous view and no new anchor is set.
        case VelleVan.Consts.SiESelectionTarget.eTarget_RestorationMode:
          if (this.SidePanelRestorationMode.Items.Count > 0 && this.SidePanelRestorationMode.SelectedItems.Count > 0)
          {
            button = this.GetGroupButton(SiEGroupButton.RestorationMode);
            this.ItemsView = this.SidePanelRestorationMode.ItemsViewSource;
          }
          this.DesignModeView = null;
          this.SetBubbleVisibleBinding(this.SidePanelRestorationMode);
          break;
        case VelleVan.Consts.SiESelectionTarget.eTarget_ModelingOptionsList:
          button = this.GetGroupButton(SiEGroupButton.ModelOptions);
          // Outside the bagel branches, the bagel button shows the currently selected tool-aid
          // function instead of its "nothing" icon.
          this.SetBagelToolsGroupButtonIcon();
          this.SetBubbleVisibleBinding(this.SidePanelModelOptions);
          this.DesignModeView = null;
          this.ItemsView = this.SidePanelModelOptions.ItemsViewSource;
          break;
        case VelleVan.Consts.SiESelectionTarget.eTarget_BagelToolsList:
          button = this.GetGroupButton(SiEGroupButton.BagelTools);
          SiCButtonImageTextPair dataContext2 = new SiCButtonImageTextPair(SiEGroupButton.BagelTools, "IDI_eBIT_ToolNothing45", "IDS_eBIT_ToolNothing");
          button.DataContext = dataContext2;
          this.SetBubbleVisibleBinding(this.SidePanelBagelTools);
          this.DesignModeView = null;
          this.ItemsView = this.sidePanelBagelTools.ItemsViewSource;
          break;
        case VelleVan.Consts.SiESelectionTarget.eTarget_AnalyzingOptionsList:
          button = this.GetGroupButton(SiEGroupButton.AnalyzingTools);
          this.SetBagelToolsGroupButtonIcon();
          this.SetBubbleVisibleBinding(this.SidePanelAnalyzingTools);
          this.DesignModeView = null;
          this.ItemsView = this.SidePanelAnalyzingTools.ItemsViewSource;
          break;
        case VelleVan.Consts.SiESelectionTarget.eTarget_AcquisitionMode:
          button = this.GetGroupButton(SiEGroupButton.AcquisitionMode);
          this.SetBagelToolsGroupButtonIcon();
          this.SetBubbleVisibleBinding(this.SidePanelAcquisitionMode);
          this.DesignModeView = null;
          this.ItemsView = this.SidePanelAcquisitionMode.ItemsViewSource;
          break;
        case VelleVan.Consts.SiESelectionTarget.eTarget_AcquisitionOptions:
          button = this.GetGroupButton(SiEGroupButton.AcquisitionOptions);
          this.SetBagelToolsGroupButtonIcon();
          this.SetBubbleVisibleBinding(this.SidePanelAcquisitionOptions);
          this.DesignModeView = null;
          this.ItemsView = this.SidePanelAcquisitionOptions.ItemsViewSource;
          break;
        case VelleVan.Consts.SiESelectionTarget.eTarget_ReconstructionOptions:
          button = this.GetGroupButton(SiEGroupButton.ReconstructionOptions);
          this.SetBagelToolsGroupButtonIcon();
          this.SetBubbleVisibleBinding(this.SidePanelReconstructionOptions);
          this.DesignModeView = null;
          this.ItemsView = this.SidePanelReconstructionOptions.ItemsViewSource;
          break;
        case VelleVan.Consts.SiESelectionTarget.eTarget_AcquisitionAddAreas:
          button = this.GetGroupButton(SiEGroupButton.AcquisitionAddAreas);
          this.SetBagelToolsGroupButtonIcon();
          this.SetBubbleVisibleBinding(this.SidePanelAcquisitionAddAreas);
          this.DesignModeView = null;
          this.ItemsView = this.SidePanelAcquisitionAddAreas.ItemsViewSource;
          break;
        case VelleVan.Consts.SiESelectionTarget.eTarget_AcquisitionUnlock:
          button = this.GetGroupButton(SiEGroupButton.AcquisitionUnlock);
          this.SetBagelToolsGroupButtonIcon();
          this.SetBubbleVisibleBinding(this.SidePanelAcquisitionUnlock);
          this.DesignModeView = null;
          this.ItemsView = this.SidePanelAcquisitionUnlock.ItemsViewSource;
          break;
        case VelleVan.Consts.SiESelectionTarget.eTarget_AcquisitionToolsList:
          button = this.GetGroupButton(SiEGroupButton.AcquisitionTools);
          this.SetBagelToolsGroupButtonIcon();
          this.SetBubbleVisibleBinding(this.SidePanelAcquisitionTools);
          this.DesignModeView = null;
          this.ItemsView = this.SidePanelAcquisitionTools.ItemsViewSource;
          break;
        case VelleVan.Consts.SiESelectionTarget.eTarget_ViewObjectsList:
          button = this.GetGroupButton(SiEGroupButton.ViewObjects);
          this.SetBagelToolsGroupButtonIcon();
          this.SetBubbleVisibleBinding(this.SidePanelViewObjects);
          this.DesignModeView = null;
          this.ItemsView = this.SidePanelViewObjects.ItemsViewSource;
          break;
        // ViewOptions, Articulator and SmileDesign do not rebind IsBubbleVisible, so the binding
        // from the previous target stays in place. DoGroupSelection shows the bubble for them
        // directly.
        case VelleVan.Consts.SiESelectionTarget.eTarget_ViewOptionsList:
          button = this.GetGroupButton(SiEGroupButton.ViewOptions);
          this.SetBagelToolsGroupButtonIcon();
          this.ItemsView = this.SidePanelViewOptions.ItemsView;
          this.DesignModeView = null;
          break;
        case VelleVan.Consts.SiESelectionTarget.eTarget_ArticulatorMode:
          button = this.GetGroupButton(SiEGroupButton.Articulator);
          this.SetBagelToolsGroupButtonIcon();
          this.ItemsView = this.SidePanelArticulator.ItemsViewSource;
          this.DesignModeView = null;
          break;
        case VelleVan.Consts.SiESelectionTarget.eTarget_DentalWings:
          button = this.GetGroupButton(SiEGroupButton.SmileDesign);
          this.SetBagelToolsGroupButtonIcon();
          this.ItemsView = this.SidePanelSmileDesign.ItemsViewSource;
          this.DesignModeView = null;
          break;
      }
      // The anchor moves only when a button was resolved. Visual states are refreshed only when
      // the remembered group is not Unknown.
      if (button != null)
      {
        this.BubbleNupsyTarget = button;
        if (this.selectedGroupButton != SiEGroupButton.Unknown)
          this.SelectedGroupButtonChange();
      }
      // Raised whether or not a button was found, because the getter depends on the target just
      // used.
      this.OnPropertyChanged(new PropertyChangedEventArgs("IsToolAidCollapsed"));
    }

    /// <summary>
    /// Only visible buttons are updated; hidden buttons keep whatever state they had. The template
    /// is applied before going to "Selected" so its visual state groups exist for that transition.
    /// </summary>
    private void SelectedGroupButtonChange()
    {
      foreach (SiEGroupButton index in _dictGroupButtons.Keys)
      {
        Button groupButton =this.GetGroupButton(index);
        if (groupButton != null && groupButton.IsVisible)
        {
          if (index == this.selectedGroupButton)
          {
            groupButton.ApplyTemplate();
            VisualStateManager.GoToState(groupButton, "Selected", true);
          }
          else
            VisualStateManager.GoToState(groupButton, "Unselected", true);
        }
      }
    }

    /// <summary>
    /// Installs a one-way binding from the given model's IsAnyItemVisible to IsBubbleVisible,
    /// replacing the previous binding or local value. When the model's items all become invisible,
    /// the bubble hides and the change callback clears the targets.
    /// </summary>
    private void SetBubbleVisibleBinding(object source)
    {
      Binding binding = new Binding("IsAnyItemVisible");
      binding.Mode = BindingMode.OneWay;
      binding.Source = source;
      this.SetBinding(SiCSidePanelManager.IsBubbleVisibleProperty, binding);
    }

    /// <summary>
    /// With no tool-aid function selected, shows the "nothing" icon. Otherwise it builds resource
    /// keys from the enum name: eTAF_RestorationModeSingle gives "IDI_eTAF_RestorationModeSingle"
    /// and "IDS_SidePanel_eTAF_RestorationModeSingle".
    /// </summary>
    private void SetBagelToolsGroupButtonIcon()
    {
      if (this.SidePanelToolAid.SelectedToolAidFunction == VelleVan.Consts.SiEToolAidFunction.eTAF_Invalid)
      {
        SiCButtonImageTextPair imageTextPair = new SiCButtonImageTextPair(SiEGroupButton.BagelTools, "IDI_eBIT_ToolNothing45", "IDS_eBIT_ToolNothing");
        this.GetGroupButton(SiEGroupButton.BagelTools).DataContext = imageTextPair;
      }
      else
      {
        SiCButtonImageTextPair imageTextPair = new SiCButtonImageTextPair(SiEGroupButton.BagelTools, string.Format("IDI_{0}", this.SidePanelToolAid.SelectedToolAidFunction), string.Format("IDS_SidePanel_{0}", this.SidePanelToolAid.SelectedToolAidFunction));
        this.GetGroupButton(SiEGroupButton.BagelTools).DataContext = imageTextPair;
      }
    }
  }
}
