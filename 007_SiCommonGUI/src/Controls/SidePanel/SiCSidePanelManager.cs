/*
 * Drives a WPF side panel of six group buttons and a pop-up bubble list, turning mouse, click and
 * list-change events into transitions of SiCSidePanelStateMachine. A single instance, created when
 * the type loads, registers a command binding for every Button that both enables the group buttons
 * and hides those whose list is empty. DoGroupSelection toggles the selected group in
 * TargetGroupButton. BindBubbleTo then points BubbleNupsyTarget and ItemsView at that group's list
 * and derives IsBubbleVisible from whether the view has items. Interface messages arrive through
 * MessageDelegatesHandler, pass through a command queue and can switch IsBubbleAlwayDominant,
 * which coerces both mouse-over properties to true.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using VelleVan.Consts;
using SiCommonGUI.MessageHandler;
using SiCommonGUI.Controls.SidePanel.Models;
using FenraNo;
using FenraNo.Collections;
using FenraNo.SelectionList;
using FenraNo.Base;

namespace SiCommonGUI.Controls.SidePanel
{
    /// <summary>
    /// Dependency properties hold the two mouse-over flags so they can be bound and coerced, while
    /// plain INotifyPropertyChanged properties hold everything else; those plain setters raise
    /// their event on every assignment, even when the value is unchanged.
    /// </summary>
    public class SiCSidePanelManager : DependencyObject, INotifyPropertyChanged
    {
      /// <summary>
      /// Buffers incoming set-value messages; the constructor connects its ProcessCommand event to
      /// OnMessageQueue_ProcessCommand, so a message is handled when the queue dispatches it rather
      /// than inside the message delegate.
      /// </summary>
      private readonly SiCCommandQueue<SiSInterfaceSetValueMsgData> messageQueueMsgData = new SiCCommandQueue<SiSInterfaceSetValueMsgData>();
      private SiESelectionTarget clickedTargetItem;

      /// <summary>
      /// Reacts only to DisplayConfig messages that carry a bool, and stores the negation: bVal
      /// true makes IsBubbleAlwayDominant false. Every other data object or value type is ignored
      /// without error.
      /// </summary>
      protected void OnMessageQueue_ProcessCommand(object sender, SiCHandledEventArgs<SiSInterfaceSetValueMsgData> args)
      {
        // Interface Value
        if (args.Data.eDataObject == EInterfaceValueDataObject.DisplayConfig)
        {
          if (args.Data.ValueData.uiDataTypes == (uint) SiEInterfaceDataTypes.bVal)
          {
            IsBubbleAlwayDominant = !args.Data.ValueData.bVal;
          }
        }
      }

      private void MessageDelegatesHandler_InterfaceSetValueMsgData(object sender, InterfaceSetValueMsgDataEventArgs e)
      {
        // Only enqueues; the handling happens in OnMessageQueue_ProcessCommand when the queue
        // raises ProcessCommand.
        this.messageQueueMsgData.Enqueue(e.Data);
      }

      public void NotifyAutomaticBubbleCollapseChanged()
      {
      }

      /// <summary>
      /// Setting any target other than None fires the ToolClicked transition before the change
      /// notification; setting None, as the IsBubbleVisible setter does on hide, only notifies.
      /// </summary>
      public SiESelectionTarget ClickedTargetItem
      {
        get { return this.clickedTargetItem; }
        set
        {
          this.clickedTargetItem = value;

          if (value != SiESelectionTarget.None)
            SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.ToolClicked);

          // Bubble: Tool clicked, A -> E

          this.OnPropertyChanged(new PropertyChangedEventArgs("ClickedTargetItem"));
        }
      }

      #region Singleton pattern

      /// <summary>
      /// Static fields initialize in textual order, so this instance is built before the two
      /// DependencyProperty fields further down are registered; the constructor must therefore not
      /// touch IsMouseOverSidePanel or IsMouseOverBubble.
      /// </summary>
      private static readonly SiCSidePanelManager instance = new SiCSidePanelManager();

      public static SiCSidePanelManager Instance
      {
        get { return instance; }
      }

      /// <summary>
      /// Private, so Instance is the only object; it wires the command, the message path, the six
      /// group buttons and the list change events once, when the type is first used.
      /// </summary>
      private SiCSidePanelManager()
      {
        // RegisterClassCommandBinding attaches to every Button in the application, not only the
        // six created here, which is why both handlers return early when the sender's DataContext
        // is not a SiCButtonImageTextPair.
        CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(
                                                                        SiCSidePanelCommands.GroupSelectionCommand,
                                                                        new ExecutedRoutedEventHandler(DoGroupSelection),
                                                                        new CanExecuteRoutedEventHandler(CanDoGroupSelection)));
        this.messageQueueMsgData.ProcessCommand += this.OnMessageQueue_ProcessCommand;
        MessageDelegatesHandler.InterfaceSetValueMsgData += this.MessageDelegatesHandler_InterfaceSetValueMsgData;

        // Each group button gets the shared style, the group command and a SiCButtonImageTextPair
        // whose ButtonType is how the command handlers tell the buttons apart; image and text are
        // resource references, so they follow resource dictionary changes.
        this.viewOptionsButton.SetResourceReference(FrameworkElement.StyleProperty, @"GroupButtonStyle");
        this.viewOptionsButton.Command = SiCSidePanelCommands.GroupSelectionCommand;
        SiCButtonImageTextPair pairViewOptions = new SiCButtonImageTextPair
                                                    {
                                                        ButtonType = SiEGroupButton.ViewOptions
                                                    };
        pairViewOptions.SetResourceReference(SiCButtonImageTextPair.ImageProperty, @"IDI_SidePanelGroup_ViewOptions");
        pairViewOptions.SetResourceReference(SiCButtonImageTextPair.TextProperty, @"IDS_SidePanelGroup_ViewOptions");
        this.viewOptionsButton.DataContext = pairViewOptions;
        // The add order sets the display order in ButtonsViewSource: view options, bagel tools,
        // view objects, analyzing tools, model options, restoration mode.
        this.buttons.Add(this.viewOptionsButton);

        this.bagelToolsButton.SetResourceReference(FrameworkElement.StyleProperty, @"GroupButtonStyle");
        this.bagelToolsButton.Command = SiCSidePanelCommands.GroupSelectionCommand;
        SiCButtonImageTextPair pairBagelTools = new SiCButtonImageTextPair
                                                    {
                                                        ButtonType = SiEGroupButton.BagelTools
                                                    };
        // The bagel tools button starts with the placeholder image and text; BindBubbleTo and
        // SetBagelToolsGroupButtonIcon later replace its DataContext.
        pairBagelTools.SetResourceReference(SiCButtonImageTextPair.ImageProperty, @"IDI_eBIT_ToolNothing45");
        pairBagelTools.SetResourceReference(SiCButtonImageTextPair.TextProperty, @"IDS_eBIT_ToolNothing");
        this.bagelToolsButton.DataContext = pairBagelTools;
        this.buttons.Add(this.bagelToolsButton);

        this.viewObjectsButton.SetResourceReference(FrameworkElement.StyleProperty, @"GroupButtonStyle");
        this.viewObjectsButton.Command = SiCSidePanelCommands.GroupSelectionCommand;
        SiCButtonImageTextPair pair = new SiCButtonImageTextPair
                                        {
                                          ButtonType = SiEGroupButton.ViewObjects
                                        };
        pair.SetResourceReference(SiCButtonImageTextPair.ImageProperty, @"IDI_SidePanelGroup_ViewObjects");
        pair.SetResourceReference(SiCButtonImageTextPair.TextProperty, @"IDS_SidePanelGroup_ViewObjects");
        this.viewObjectsButton.DataContext = pair;
        this.buttons.Add(this.viewObjectsButton);

        this.analyzingToolsButton.SetResourceReference(FrameworkElement.StyleProperty, @"GroupButtonStyle");
        this.analyzingToolsButton.Command = SiCSidePanelCommands.GroupSelectionCommand;
        SiCButtonImageTextPair pairAnalyzingTools = new SiCButtonImageTextPair
                                                      {
                                                        ButtonType = SiEGroupButton.AnalyzingTools
                                                      };
        pairAnalyzingTools.SetResourceReference(SiCButtonImageTextPair.ImageProperty, @"IDI_SidePanelGroup_AnalyzingTools");
        pairAnalyzingTools.SetResourceReference(SiCButtonImageTextPair.TextProperty, @"IDS_SidePanelGroup_AnalyzingTools");
        this.analyzingToolsButton.DataContext = pairAnalyzingTools;
        this.buttons.Add(this.analyzingToolsButton);

        this.modelingOptionsButton.SetResourceReference(FrameworkElement.StyleProperty, @"GroupButtonStyle");
        this.modelingOptionsButton.Command = SiCSidePanelCommands.GroupSelectionCommand;
        SiCButtonImageTextPair pairModelingOptions = new SiCButtonImageTextPair
                                                       {
                                                         ButtonType = SiEGroupButton.ModelOptions
                                                       };
        pairModelingOptions.SetResourceReference(SiCButtonImageTextPair.ImageProperty, @"IDI_SidePanelGroup_ModelingOptions");
        pairModelingOptions.SetResourceReference(SiCButtonImageTextPair.TextProperty, @"IDS_SidePanelGroup_ModelingOptions");
        this.modelingOptionsButton.DataContext = pairModelingOptions;
        this.buttons.Add(this.modelingOptionsButton);

        this.restorationModeButton.SetResourceReference(FrameworkElement.StyleProperty, @"GroupButtonStyle");
        this.restorationModeButton.Command = SiCSidePanelCommands.GroupSelectionCommand;
        SiCButtonImageTextPair pairRestorationMode = new SiCButtonImageTextPair
                                                       {
                                                         ButtonType = SiEGroupButton.RestorationMode
                                                       };
        pairRestorationMode.SetResourceReference(SiCButtonImageTextPair.ImageProperty, @"IDI_SidePanelGroup_RestorationMode");
        pairRestorationMode.SetResourceReference(SiCButtonImageTextPair.TextProperty, @"IDS_SidePanelGroup_RestorationMode");
        this.restorationModeButton.DataContext = pairRestorationMode;
        this.buttons.Add(this.restorationModeButton);

        // Six lists report item changes to ToolListItemsChanged; only the tool-aid and
        // restoration-mode lists lead to specific transitions there, and the other four fire the
        // None transition.
        this.sidePanelToolAid.Items.CollectionChanged += this.ToolListItemsChanged;
        this.sidePanelAnalyzingTools.Items.CollectionChanged += this.ToolListItemsChanged;
        this.sidePanelBagelTools.Items.CollectionChanged += this.ToolListItemsChanged;
        this.sidePanelModelOptions.Items.CollectionChanged += this.ToolListItemsChanged;
        this.sidePanelRestorationMode.Items.CollectionChanged += this.ToolListItemsChanged;
        this.sidePanelViewObjects.Items.CollectionChanged += this.ToolListItemsChanged;
        // View selection exposes no watched item list here, so its visibility change is observed
        // instead.
        this.sidePanelViewSelection.ViewSelectionControl.PropertyChanged += this.ViewSelectionVisibilityChanged;
      }

      /// <summary>
      /// Acts only when IsVisible has turned false, reading visibility through
      /// SidePanelViewOptions, which returns the same wrapper whose control raised the event.
      /// </summary>
      private void ViewSelectionVisibilityChanged(object sender, PropertyChangedEventArgs e)
      {
        if (e.PropertyName == "IsVisible" &&
            !((SiISelectionList<SiSListItemInfoBase, SiESelectionListType>)SidePanelViewOptions.ViewSelectionControl).IsVisible)
        {
          // Bubble: All lists empty, A/C/D -> B
          // Bubble: SIMA off, 1 -> .

          // We don't get a list-empty-event when view selection is disappearing.
          // Therefore force an artificial event.
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.BubbleListCleared);
        }
      }

      #endregion

      #region Constraints, Properties

      readonly ObservableCollection<ButtonBase> buttons = new ObservableCollection<ButtonBase>();
      private readonly CollectionViewSource buttonsViewSource = new CollectionViewSource();

      /// <summary>
      /// Assigns the button collection on the first read, so later reads return the same source
      /// already filled by the constructor.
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

      readonly ButtonBase viewOptionsButton = new Button();
      readonly ButtonBase bagelToolsButton = new Button();
      readonly ButtonBase viewObjectsButton = new Button();
      readonly ButtonBase analyzingToolsButton = new Button();
      readonly ButtonBase modelingOptionsButton = new Button();
      readonly ButtonBase restorationModeButton = new Button();

      /// <summary>
      /// Starts true, so until a DisplayConfig message arrives both mouse-over properties are
      /// coerced to true.
      /// </summary>
      private bool isBubbleAlwayDominant = true;

      /// <summary>
      /// Changing this does not re-coerce the mouse-over properties, since nothing here calls
      /// CoerceValue; the new value applies on their next SetValue.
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

      // Encapsulation is necessary because SiCSidePanelViewSelection is a user control
      // and changes the DataContext.
      readonly SiCSidePanelViewSelectionWrapper sidePanelViewSelection = new SiCSidePanelViewSelectionWrapper();

      /// <summary>
      /// Each list model is built with the SiESelectionTarget it serves; the same targets select
      /// the cases in BindBubbleTo.
      /// </summary>
      readonly SiCSidePanelToolListModel sidePanelViewObjects =
        new SiCSidePanelToolListModel(SiESelectionTarget.ViewObjects);

      readonly SiCSidePanelToolListModel sidePanelAnalyzingTools =
        new SiCSidePanelToolListModel(SiESelectionTarget.AnalyzingTools);

      readonly SiCSidePanelToolListModel sidePanelModelOptions =
        new SiCSidePanelToolListModel(SiESelectionTarget.ModelOptions);

      readonly SiCSidePanelBagelItemListModel sidePanelBagelTools =
        new SiCSidePanelBagelItemListModel(SiESelectionTarget.BagelTools);

      readonly SiCSidePanelToolListModel sidePanelGroupBagelTools =
        new SiCSidePanelToolListModel(SiESelectionTarget.GroupBagelTools);

      readonly SiCSidePanelToolAidListModel sidePanelToolAid =
        new SiCSidePanelToolAidListModel(SiESelectionTarget.ToolAid);

      readonly SiCSidePanelToolAidListModel sidePanelRestorationMode =
        new SiCSidePanelToolAidListModel(SiESelectionTarget.RestorationMode);

      /// <summary>
      /// Starts without a Source, so its View is null; if BindBubbleTo first runs with a target its
      /// switch has no case for, ItemsView stays this source and IsBubbleVisible becomes false.
      /// </summary>
      private CollectionViewSource itemsViewSource = new CollectionViewSource();


      /// <summary>
      /// Shared by both mouse-over properties. While IsBubbleAlwayDominant is true every value
      /// becomes true: with the flag set, a false from the view is coerced to true, old and new
      /// stay true, and the leave transitions cannot fire. It reads Instance rather than d, which
      /// is the same single object.
      /// </summary>
      private static object IsMouseOverSidePanelCoerceCallback(DependencyObject d, object basevalue)
      {
        if (Instance.IsBubbleAlwayDominant)
          return true;
        else
          return basevalue;
      }

      public bool IsMouseOverSidePanel
      {
        get { return (bool)this.GetValue(IsMouseOverSidePanelProperty); }
        set { this.SetValue(IsMouseOverSidePanelProperty, value); }
      }


      /// <summary>
      /// Maps a real change of the coerced value to MouseEnter or MouseLeave; with the dominance
      /// flag off, moving from the default false to true fires MouseEnter once.
      /// </summary>
      private static void IsMouseOverSidePanelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
        SiCSidePanelManager manager = d as SiCSidePanelManager;
        if (manager == null)
          return;

        if (e.OldValue != e.NewValue)
        {
          if ((bool)e.NewValue)
            // Bubble: In SidePanel, B/C -> A
            SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.MouseEnter);
          else
            // Bubble: Leave SidePanel, A -> C
            SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.MouseLeave);
        }
      }

      /// <summary>
      /// Same pattern for the bubble: true fires MouseEnterBubble and false fires MouseLeaveBubble,
      /// after coercion by the side panel's callback.
      /// </summary>
      private static void IsMouseOverBubbleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
        SiCSidePanelManager manager = d as SiCSidePanelManager;
        if (manager == null)
          return;

        if (e.OldValue != e.NewValue)
        {
          if ((bool)e.NewValue)
            // Bubble: Mouse-Enter-Bubble: A, C -> D
            SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.MouseEnterBubble);
          else
            // Bubble: Mouse-Leave-Bubble: D -> A/C
            SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.MouseLeaveBubble);
        }
      }

      public bool IsMouseOverBubble
      {
        get { return (bool)this.GetValue(IsMouseOverBubbleProperty); }
        set { this.SetValue(IsMouseOverBubbleProperty, value); }
      }


      /// <summary>
      /// Defaults to false; its change callback drives the side panel enter and leave transitions.
      /// </summary>
      public static readonly DependencyProperty IsMouseOverSidePanelProperty =
        DependencyProperty.Register("IsMouseOverSidePanel", typeof(bool), typeof(SiCSidePanelManager),
          new FrameworkPropertyMetadata(
            false,
            IsMouseOverSidePanelChanged,
            IsMouseOverSidePanelCoerceCallback));

      /// <summary>
      /// Uses the side panel's coerce callback, so the dominance flag pins this property to true as
      /// well.
      /// </summary>
      public static readonly DependencyProperty IsMouseOverBubbleProperty =
        DependencyProperty.Register("IsMouseOverBubble", typeof(bool), typeof(SiCSidePanelManager),
            new FrameworkPropertyMetadata(
                    false,
                    IsMouseOverBubbleChanged,
                    IsMouseOverSidePanelCoerceCallback));

      /// <summary>
      /// Besides answering CanExecute, this hides a group button when its group has nothing to
      /// show. Because WPF requeries CanExecute on input and focus changes, visibility follows the
      /// list counts without separate wiring. A ButtonType with no case leaves CanExecute at its
      /// default false and visibility unchanged.
      /// </summary>
      private void CanDoGroupSelection(object sender, CanExecuteRoutedEventArgs e)
      {
        // Always check for a FrameworkElement.
        ButtonBase control = sender as ButtonBase;
        if (control == null)
          return;

        SiCButtonImageTextPair data = control.DataContext as SiCButtonImageTextPair;
        if (data == null)
          return;

        // now that we know sender and data, examine data.ButtonType to do the work
        switch (data.ButtonType)
        {
          case SiEGroupButton.ViewOptions:
            e.CanExecute = this.SidePanelViewOptions.ViewSelectionControl.IsEnabled;
            control.Visibility =
              ((SiISelectionList<SiSListItemInfoBase, SiESelectionListType>)this.SidePanelViewOptions.ViewSelectionControl).IsVisible ? Visibility.Visible : Visibility.Collapsed;
            break;

          case SiEGroupButton.ViewObjects:
            e.CanExecute = this.SidePanelViewObjects.IsEnabled;
            control.Visibility = this.SidePanelViewObjects.Items.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            break;

          case SiEGroupButton.AnalyzingTools:
            e.CanExecute = this.SidePanelAnalyzingTools.IsEnabled;
            control.Visibility =
              this.SidePanelAnalyzingTools.Items.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            break;

          case SiEGroupButton.ModelOptions:
            e.CanExecute = this.SidePanelModelOptions.IsEnabled;
            control.Visibility = this.SidePanelModelOptions.Items.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            break;

          // Visible when either list has items: zero bagel tools but two tool-aid items keeps the
          // button shown, since BindBubbleTo then falls back to the tool-aid list.
          case SiEGroupButton.BagelTools:
            e.CanExecute = this.SidePanelBagelTools.IsEnabled;
            control.Visibility = this.SidePanelBagelTools.Items.Count > 0 || this.SidePanelToolAid.Items.Count > 0 ?
              Visibility.Visible : Visibility.Collapsed;
            break;

          case SiEGroupButton.RestorationMode:
            e.CanExecute = this.SidePanelRestorationMode.IsEnabled;
                        control.Visibility = this.SidePanelRestorationMode.Items.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            break;
        }
      }

      /// <summary>
      /// Currently selected group, None when no group is selected; written by DoGroupSelection, the
      /// IsBubbleVisible setter and the public setter, and read by BindBubbleTo and
      /// IsToolAidCollapsed.
      /// </summary>
      private SiESelectionTarget targetGroupButton;

      /// <summary>
      /// Toggles the clicked group. Clicking a new group selects it and fires a group transition;
      /// clicking the selected group again fires ActiveGroupButtonClicked and clears the selection.
      /// The bubble itself is rebound in BindBubbleTo, not here.
      /// </summary>
      private void DoGroupSelection(object sender, ExecutedRoutedEventArgs e)
      {
        // Always check for a FrameworkElement.
        ButtonBase control = sender as ButtonBase;
        if (control == null)
          return;

        SiCButtonImageTextPair data = control.DataContext as SiCButtonImageTextPair;
        if (data == null)
          return;

        // now that we know sender and data, examine data.ButtonType to do the work
        SiESelectionTarget newTarget = SiESelectionTarget.None;

        // A ButtonType outside these cases leaves newTarget None, which counts as a repeat click
        // when nothing is selected.
        switch (data.ButtonType)
        {
          case SiEGroupButton.ViewObjects: 
            newTarget = SiESelectionTarget.ViewObjects; // Bubble: 27
            break;
          case SiEGroupButton.ViewOptions:
            newTarget = SiESelectionTarget.ViewOptions; // Bubble: 27
            break;
          case SiEGroupButton.AnalyzingTools:
            newTarget = SiESelectionTarget.AnalyzingTools; // Bubble: 29
            break;
          case SiEGroupButton.ModelOptions:
            newTarget = SiESelectionTarget.ModelOptions; //  Bubble: 27
            break;
          case SiEGroupButton.BagelTools:
            newTarget = SiESelectionTarget.BagelTools; // Bubble: 26
            break;
          case SiEGroupButton.RestorationMode:
            newTarget = SiESelectionTarget.RestorationMode; // Bubble: 27
            break;
        }

        // With ViewObjects selected, clicking ViewObjects again takes the else branch and clears
        // the selection to None; clicking AnalyzingTools instead stores AnalyzingTools and fires
        // GroupButtonClicked.
        if (this.TargetGroupButton != newTarget) // Bubble: GroupButton clicked, B/C -> D
        {
          // Stored before the transition, so anything reacting to it reads the new group; in the
          // else branch the transition fires while the old group is still stored.
          this.TargetGroupButton = newTarget; // Bubble: 25
          if (newTarget == SiESelectionTarget.BagelTools)
          {
            // The empty-bagel case gets its own transition, matching BindBubbleTo, which shows the
            // tool-aid list when there are no bagel tools.
            if (this.SidePanelBagelTools.Items.Count == 0)
              // Bubble: Bagel Group Button clicked, no Bagel Tools, C/D -> D
              SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.BagelGroupButtonClickedWithoutBagelTools);
            else
              // Bubble: Bagel Group Button clicked, C/D -> D
              SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.BagelGroupButtonClicked);
          }
          else
          {
            // Bubble: Group Button clicked, C/D -> D
            SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.GroupButtonClicked);
          }
        }
        else
        {
          // Bubble: Active Group Button clicked, B/C/D -> C
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.ActiveGroupButtonClicked);
          this.TargetGroupButton = SiESelectionTarget.None; // Bubble: 32
        }
      }

      #endregion

      #region INotifyPropertyChanged Members
      public event PropertyChangedEventHandler PropertyChanged;
      /// <summary>
      /// Raises PropertyChanged with the given arguments and does nothing when there are no
      /// subscribers.
      /// </summary>
      public void OnPropertyChanged(PropertyChangedEventArgs e)
      {
        if (this.PropertyChanged != null)
          this.PropertyChanged(this, e);
      }
      #endregion

      /// <summary>
      /// Returns the same wrapper as SidePanelViewSelection; both names reach one object.
      /// </summary>
      public SiCSidePanelViewSelectionWrapper SidePanelViewOptions
      {
        get { return this.sidePanelViewSelection; }
      }

      private UIElement bubbleNupsyTarget;

      /// <summary>
      /// The element the bubble points at; BindBubbleTo sets it to the button of the group being
      /// shown, and each set notifies even if the element is unchanged.
      /// </summary>
      public UIElement BubbleNupsyTarget
      {
        get
        {
          return this.bubbleNupsyTarget;
        }
        set
        {
          this.bubbleNupsyTarget = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("BubbleNupsyTarget"));
        }
      }

      public SiCSidePanelViewSelectionWrapper SidePanelViewSelection
      {
        get { return this.sidePanelViewSelection; }
      }

      internal SiCSidePanelToolListModel SidePanelViewObjects
      {
        get { return this.sidePanelViewObjects; }
      }

      internal SiCSidePanelToolListModel SidePanelAnalyzingTools
      {
        get { return this.sidePanelAnalyzingTools; }
      }

      internal SiCSidePanelToolListModel SidePanelModelOptions
      {
        get { return this.sidePanelModelOptions; }
      }

      internal SiCSidePanelBagelItemListModel SidePanelBagelTools
      {
        get { return this.sidePanelBagelTools; }
      }

      internal SiCSidePanelToolListModel SidePanelGroupBagelTools
      {
        get { return this.sidePanelGroupBagelTools; }
      }

      public SiCSidePanelToolAidListModel SidePanelToolAid
      {
        get { return this.sidePanelToolAid; }
      }

      internal SiCSidePanelToolAidListModel SidePanelRestorationMode
      {
        get { return this.sidePanelRestorationMode; }
      }

      /// <summary>
      /// Changed only through BindBubbleTo via the private setter, which notifies so bindings
      /// switch to the new group's view.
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

      private bool isBubbleVisible;

      public bool IsBubbleVisible
      {
        get
        {
          return this.isBubbleVisible;
        }
        set // From List: Show/Hide Bubble or empty all Tool Aid Lists.
        {
          this.isBubbleVisible = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("IsBubbleVisible"));
          // Hiding also clears the selected group and the clicked item, so the next group click
          // always counts as a new selection; setting ClickedTargetItem to None fires no
          // transition.
          if (!value)
          {
            this.TargetGroupButton = SiESelectionTarget.None;
            this.ClickedTargetItem = SiESelectionTarget.None;
          }
        }
      }

      /// <summary>
      /// Runs on every change of the six watched lists, so adding three tool-aid items one at a
      /// time fires ToolAidListFilled three times. The casts assume each Items collection is an
      /// ObservableCollection&lt;SiISelectionListItem&gt;.
      /// </summary>
      private void ToolListItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
      {
        if (sender == this.SidePanelToolAid.Items)
        {
          if (((ObservableCollection<SiISelectionListItem>)sender).Count == 0)
            SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.BubbleListCleared);
          else
            SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.ToolAidListFilled);
        }
        else if (sender == this.SidePanelRestorationMode.Items)
        {
          if (((ObservableCollection<SiISelectionListItem>)sender).Count == 0)
            SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.RestorationModeBubbleCleared);
          else
            SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.RestorationModeBubbleFilled);
        }
        else
          SiCSidePanelStateMachine.DoTransition(SiCSidePanelStateMachine.SiESidePanelStateTransitions.None);
      }

      private bool isToolAidCollapsed;

      /// <summary>
      /// True only when the flag is set, a tool-aid function is selected and the relevant list has
      /// non-collapsing items. The relevant list is restoration mode while that group is selected,
      /// and the tool-aid list otherwise. For example, a set flag with SelectedToolAidFunction None
      /// gives false.
      /// </summary>
      public bool IsToolAidCollapsed
      {
        get
        {
          if (this.TargetGroupButton == SiESelectionTarget.RestorationMode)
            return this.isToolAidCollapsed
                    &&  this.SidePanelRestorationMode.SelectedToolAidFunction != SiEToolAidFunction.None
                    &&  this.SidePanelRestorationMode.NonCollapsingItems.Count > 0;
          else
            return this.isToolAidCollapsed
                    &&  this.SidePanelToolAid.SelectedToolAidFunction != SiEToolAidFunction.None
                    &&  this.SidePanelToolAid.NonCollapsingItems.Count > 0;
        }

        // Stores the raw flag, which the getter may still report as false; because the getter also
        // depends on TargetGroupButton, BindBubbleTo raises this property again after switching.
        set
        {
          this.isToolAidCollapsed = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("IsToolAidCollapsed"));
        }
      }

      /// <summary>
      /// Rebinds the bubble to whatever group is currently stored.
      /// </summary>
      public void BindBubbleTo()
      {
        this.BindBubbleTo(this.TargetGroupButton);
      }

      /// <summary>
      /// Setting this raises no PropertyChanged, so IsToolAidCollapsed and the bubble only reflect
      /// a new value once BindBubbleTo runs.
      /// </summary>
      public SiESelectionTarget TargetGroupButton
      {
        get
        {
          return this.targetGroupButton;
        }

        set
        {
          this.targetGroupButton = value;
        }
      }

      /// <summary>
      /// Points the bubble at one group's list. It sets BubbleNupsyTarget to that group's button,
      /// resets or updates the bagel tools button icon, swaps ItemsView, and finally shows the
      /// bubble only if the new view has items. Targets without a case, such as None, keep the
      /// previous ItemsView and nub target but still recompute visibility.
      /// </summary>
      public void BindBubbleTo(SiESelectionTarget listTarget)
      {
        switch(listTarget)
        {
          case SiESelectionTarget.ToolAid:

            this.BubbleNupsyTarget = this.bagelToolsButton;
            SiCButtonImageTextPair pair = new SiCButtonImageTextPair
            {
              ButtonType = SiEGroupButton.BagelTools
            };
            pair.SetResourceReference(SiCButtonImageTextPair.ImageProperty, @"IDI_eBIT_ToolNothing45");
            pair.SetResourceReference(SiCButtonImageTextPair.TextProperty, @"IDS_eBIT_ToolNothing");
            this.bagelToolsButton.DataContext = pair;

            // The collapsed view is used only when collapsed and the tool-aid list has
            // non-collapsing items; otherwise the full list is shown.
            if (this.IsToolAidCollapsed)
            {
              if(sidePanelToolAid.NonCollapsingItems.Count > 0)
                this.ItemsView = this.sidePanelToolAid.CollapsedItemsViewSource;
              else
                this.ItemsView = this.sidePanelToolAid.ItemsViewSource;
            }
            else
              this.ItemsView = this.sidePanelToolAid.ItemsViewSource;
            break;
          case SiESelectionTarget.RestorationMode:
            this.BubbleNupsyTarget = this.restorationModeButton;
            this.ItemsView = this.sidePanelRestorationMode.ItemsViewSource;
            break;
          case SiESelectionTarget.ModelOptions:
            this.BubbleNupsyTarget = this.modelingOptionsButton;
            // Groups other than bagel and tool aid refresh the bagel button so it shows the
            // selected tool-aid function while another group is open.
            this.SetBagelToolsGroupButtonIcon();
            this.ItemsView = this.sidePanelModelOptions.ItemsViewSource;
            break;
          case SiESelectionTarget.BagelTools:
            // With no bagel tools the bubble shows the tool-aid list; the return skips the
            // visibility step because the recursive call has already done it.
            if (this.SidePanelBagelTools.Items.Count == 0)
            {
              this.BindBubbleTo(SiESelectionTarget.ToolAid);
              return;
            }

            this.BubbleNupsyTarget = this.bagelToolsButton;
            SiCButtonImageTextPair pairBagel = new SiCButtonImageTextPair
            {
              ButtonType = SiEGroupButton.BagelTools
            };
            pairBagel.SetResourceReference(SiCButtonImageTextPair.ImageProperty, @"IDI_eBIT_ToolNothing45");
            pairBagel.SetResourceReference(SiCButtonImageTextPair.TextProperty, @"IDS_eBIT_ToolNothing");
            this.bagelToolsButton.DataContext = pairBagel;
            this.ItemsView = this.sidePanelBagelTools.ItemsViewSource;
            break;
          case SiESelectionTarget.AnalyzingTools:
            this.BubbleNupsyTarget = this.analyzingToolsButton;
            this.SetBagelToolsGroupButtonIcon();
            this.ItemsView = this.sidePanelAnalyzingTools.ItemsViewSource;
            break;
          case SiESelectionTarget.ViewObjects:
            this.BubbleNupsyTarget = this.viewObjectsButton;
            this.SetBagelToolsGroupButtonIcon();
            this.ItemsView = this.sidePanelViewObjects.ItemsViewSource;
            break;
          case SiESelectionTarget.ViewOptions:
            this.BubbleNupsyTarget = this.viewOptionsButton;
            this.SetBagelToolsGroupButtonIcon();
            this.ItemsView = this.SidePanelViewOptions.ItemsView;
            break;
        }

        // A null View, as with a source that was never set, or an empty one hides the bubble, and
        // hiding resets TargetGroupButton and ClickedTargetItem through the IsBubbleVisible
        // setter.
        this.IsBubbleVisible = this.ItemsView.View != null && !this.ItemsView.View.IsEmpty;
        // Raised every time because the getter's result depends on TargetGroupButton and on list
        // state that may have changed.
        this.OnPropertyChanged(new PropertyChangedEventArgs("IsToolAidCollapsed"));
      }

      /// <summary>
      /// Shows the placeholder icon and text when no tool-aid function is selected. Otherwise it
      /// builds resource keys from the function's enum name, so a value named N gives IDI_N and
      /// IDS_SidePanel_N, and each value needs matching resources to show an image and text. Each
      /// call assigns a new pair that keeps ButtonType BagelTools, which CanDoGroupSelection and
      /// DoGroupSelection rely on.
      /// </summary>
      private void SetBagelToolsGroupButtonIcon()
      {
        if (this.SidePanelToolAid.SelectedToolAidFunction == SiEToolAidFunction.None)
        {
          SiCButtonImageTextPair pairBagel = new SiCButtonImageTextPair
          {
            ButtonType = SiEGroupButton.BagelTools
          };
          pairBagel.SetResourceReference(SiCButtonImageTextPair.ImageProperty, @"IDI_eBIT_ToolNothing45");
          pairBagel.SetResourceReference(SiCButtonImageTextPair.TextProperty, @"IDS_eBIT_ToolNothing");
          this.bagelToolsButton.DataContext = pairBagel;
        }
        else
        {
          SiCButtonImageTextPair pairToolAid = new SiCButtonImageTextPair
          {
            ButtonType = SiEGroupButton.BagelTools
          };
          pairToolAid.SetResourceReference(SiCButtonImageTextPair.ImageProperty,
                                           @"IDI_" + this.SidePanelToolAid.SelectedToolAidFunction);
          pairToolAid.SetResourceReference(SiCButtonImageTextPair.TextProperty,
                                           @"IDS_SidePanel_" + this.SidePanelToolAid.SelectedToolAidFunction);
          this.bagelToolsButton.DataContext = pairToolAid;
        }
      }
    }
}
