/*
 * Provides a WPF control for action items, reached through a lazily created singleton. It holds an
 * action-items model and a preview model as dependency properties, together with archive and to-do
 * counts. The private constructor seeds both models, then registers class-wide command bindings so
 * that the ten routed commands, raised from DataGrids, Buttons or any Control, run handlers on the
 * action-items model that exists at that moment. It also wires a command queue for list menu
 * messages before calling RegisterMessages. SetListVisibility adds the singleton to the
 * configuration layer manager's items while the model is visible and removes it otherwise.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using VelleVan.Consts;
using FenraNo.Base;

namespace SiCommonGUI.Controls.SelectionList
{
    public partial class SiCActionItems : Control, INotifyPropertyChanged
    {
        #region Member

        /// <summary>
        /// Created in the constructor; SiCActionItemsMenu_MessageArrived enqueues into it and its
        /// ProcessCommand event handles each entry.
        /// </summary>
        private SiCCommandQueue<SiSMessageGUIListMenuData> _messageQueueActionItemsMenu;

        #endregion

        #region Command definitions

        /// <summary>
        /// Each command gets a display text, a name and SiCActionItemsModel as its owner type; they
        /// are instance fields, but with the singleton only one set exists.
        /// </summary>
        private readonly System.Windows.Input.RoutedUICommand _actionItemsSelectionCommand = new System.Windows.Input.RoutedUICommand("Selection of an ActionItem", "ActionItemsSelectionCommand", typeof(SiCActionItemsModel));
        private readonly System.Windows.Input.RoutedUICommand _actionItemsPreviewOpenCommand = new System.Windows.Input.RoutedUICommand("Open Case Preview", "ActionItemsPreviewOpenCommand", typeof(SiCActionItemsModel));
        private readonly System.Windows.Input.RoutedUICommand _actionItemsPreviewCloseCommand = new System.Windows.Input.RoutedUICommand("Close Case Preview", "ActionItemsPreviewCloseCommand", typeof(SiCActionItemsModel));
        private readonly System.Windows.Input.RoutedUICommand _actionItemsCaseOpenCommand = new System.Windows.Input.RoutedUICommand("Edit a Case", "ActionItemsCaseOpenCommand", typeof(SiCActionItemsModel));
        private readonly System.Windows.Input.RoutedUICommand _actionItemsMoveUpCommand = new System.Windows.Input.RoutedUICommand("Move up in list", "ActionItemsMoveUpCommand", typeof(SiCActionItemsModel));
        private readonly System.Windows.Input.RoutedUICommand _actionItemsMoveDownCommand = new System.Windows.Input.RoutedUICommand("Move down in list", "ActionItemsMoveDownCommand", typeof(SiCActionItemsModel));
        private readonly System.Windows.Input.RoutedUICommand _actionItemsCaseSearchCommand = new System.Windows.Input.RoutedUICommand("Search a case", "ActionItemsCaseSearchCommand", typeof(SiCActionItemsModel));
        private readonly System.Windows.Input.RoutedUICommand _actionItemsCaseDeleteCommand = new System.Windows.Input.RoutedUICommand("Delete a Case", "ActionItemsCaseDeleteCommand", typeof(SiCActionItemsModel));
        private readonly System.Windows.Input.RoutedUICommand _actionItemsCaseUnlockCommand = new System.Windows.Input.RoutedUICommand("Unlock a Case", "ActionItemsCaseUnlockCommand", typeof(SiCActionItemsModel));
        private readonly System.Windows.Input.RoutedUICommand _actionItemsDoubleClickCommand = new System.Windows.Input.RoutedUICommand("Double click and open a Case", "ActionItemsDoubleClickCommand", typeof(SiCActionItemsModel));

        /// <summary>
        /// These read-only properties return the same command objects that the constructor binds,
        /// so anything raising them reaches the model handlers.
        /// </summary>
        public System.Windows.Input.RoutedUICommand ActionItemsSelectionCommand { get { return _actionItemsSelectionCommand; } }
        public System.Windows.Input.RoutedUICommand ActionItemsPreviewOpenCommand { get { return _actionItemsPreviewOpenCommand; } }
        public System.Windows.Input.RoutedUICommand ActionItemsPreviewCloseCommand { get { return _actionItemsPreviewCloseCommand; } }
        public System.Windows.Input.RoutedUICommand ActionItemsCaseOpenCommand { get { return _actionItemsCaseOpenCommand; } }
        public System.Windows.Input.RoutedUICommand ActionItemsMoveUpCommand { get { return _actionItemsMoveUpCommand; } }
        public System.Windows.Input.RoutedUICommand ActionItemsMoveDownCommand { get { return _actionItemsMoveDownCommand; } }
        public System.Windows.Input.RoutedUICommand ActionItemsCaseSearchCommand { get { return _actionItemsCaseSearchCommand; } }
        public System.Windows.Input.RoutedUICommand ActionItemsCaseDeleteCommand { get { return _actionItemsCaseDeleteCommand; } }
        public System.Windows.Input.RoutedUICommand ActionItemsCaseUnlockCommand { get { return _actionItemsCaseUnlockCommand; } }
        public System.Windows.Input.RoutedUICommand ActionItemsDoubleClickCommand { get { return _actionItemsDoubleClickCommand; } }

        #endregion


        #region Properties

        /// <summary>
        /// If the model is replaced after construction, the command bindings still call the
        /// handlers of the model created in the constructor, because those delegates were captured
        /// at registration.
        /// </summary>
        public SiCActionItemsModel ActionItemsModel
        {
            get
            {
                return (SiCActionItemsModel) GetValue(actionItemsModelProperty);
            }
            set
            {
                SetValue(actionItemsModelProperty, value);
            }
        }

        /// <summary>
        /// Wrapper over the preview model dependency property; seeded in the constructor.
        /// </summary>
        public SiCActionItemPreviewModel ActionItemPreviewModel
        {
            get
            {
                return (SiCActionItemPreviewModel) GetValue(actionItemPreviewModelProperty);
            }
            set
            {
                SetValue(actionItemPreviewModelProperty, value);
            }
        }

        /// <summary>
        /// The property is registered without metadata, so its default is 0.
        /// </summary>
        public int ArchiveCount
        {
            get
            {
                return (int) GetValue(_archiveCountProperty);
            }
            set
            {
                SetValue(_archiveCountProperty, value);
            }
        }

        public int ToDoCount
        {
            get
            {
                return (int) GetValue(_todoCountProperty);
            }
            set
            {
                SetValue(_todoCountProperty, value);
            }
        }
        #endregion

        #region Dependency properties

        /// <summary>
        /// Public identifiers, so other code can bind to or read these properties by field.
        /// </summary>
        public static readonly DependencyProperty actionItemsModelProperty =
            DependencyProperty.Register("ActionItemsModel", typeof(SiCActionItemsModel), typeof(SiCActionItems));
        public static readonly DependencyProperty actionItemPreviewModelProperty =
            DependencyProperty.Register("ActionItemPreviewModel", typeof(SiCActionItemPreviewModel), typeof(SiCActionItems));

        /// <summary>
        /// Kept private, but the property is still registered under the name "ArchiveCount", so
        /// bindings by name still work.
        /// </summary>
        private static readonly DependencyProperty _archiveCountProperty =
            DependencyProperty.Register("ArchiveCount", typeof(int), typeof(SiCActionItems));

        private static readonly DependencyProperty _todoCountProperty =
            DependencyProperty.Register("ToDoCount", typeof(int), typeof(SiCActionItems));

        #endregion

        /// <summary>
        /// Only Instance calls this, so the class-wide bindings below are registered once per
        /// process.
        /// </summary>
        private SiCActionItems()
        {
            // set the initial value of the model via dependency property
            SetCurrentValue(actionItemsModelProperty, new SiCActionItemsModel());
            // SetCurrentValue sets the value without changing its value source, so a later binding
            // or style on these properties is not blocked by a local value.
            SetCurrentValue(actionItemPreviewModelProperty, new SiCActionItemPreviewModel());
            // Must come after the models are set, because the handlers are taken from
            // ActionItemsModel. Class bindings apply to every DataGrid in the application, so
            // selection works on any grid that raises this command.
            System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.DataGrid), new System.Windows.Input.CommandBinding(ActionItemsSelectionCommand, ActionItemsModel.DoActionItemsSelectionCommand, ActionItemsModel.CanDoActionItemsSelectionCommand));
            System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Control), new System.Windows.Input.CommandBinding(ActionItemsCaseOpenCommand, ActionItemsModel.DoActionItemsCaseOpenCommand, ActionItemsModel.CanDoActionItemsCaseOpenCommand));
            System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Control), new System.Windows.Input.CommandBinding(ActionItemsPreviewOpenCommand, ActionItemsModel.DoActionItemsPreviewOpenCommand, ActionItemsModel.CanDoActionItemsPreviewOpenCommand));
            // Preview close, move up, move down and case search are bound only for Button, so
            // other elements that raise them find no handler here.
            System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Button), new System.Windows.Input.CommandBinding(ActionItemsPreviewCloseCommand, ActionItemsModel.DoActionItemsPreviewCloseCommand, ActionItemsModel.CanDoActionItemsPreviewCloseCommand));
            System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Button), new System.Windows.Input.CommandBinding(ActionItemsMoveUpCommand, ActionItemsModel.DoActionItemsMoveUpCommand, ActionItemsModel.CanDoActionItemsMoveUpCommand));
            System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Button), new System.Windows.Input.CommandBinding(ActionItemsMoveDownCommand, ActionItemsModel.DoActionItemsMoveDownCommand, ActionItemsModel.CanDoActionItemsMoveDownCommand));
            System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Button), new System.Windows.Input.CommandBinding(ActionItemsCaseSearchCommand, ActionItemsModel.DoActionItemsCaseSearchCommand, ActionItemsModel.CanDoActionItemsCaseSearchCommand));
            // Bindings registered on Control also cover Button and DataGrid, since both derive
            // from Control.
            System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Control), new System.Windows.Input.CommandBinding(ActionItemsCaseDeleteCommand, ActionItemsModel.DoActionItemsCaseDeleteCommand, ActionItemsModel.CanDoActionItemsCaseDeleteCommand));
            System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Control), new System.Windows.Input.CommandBinding(ActionItemsCaseUnlockCommand, ActionItemsModel.DoActionItemsCaseUnlockCommand, ActionItemsModel.CanDoActionItemsCaseUnlockCommand));
            System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Control), new System.Windows.Input.CommandBinding(ActionItemsDoubleClickCommand, ActionItemsModel.DoActionItemsDoubleClickCommand, ActionItemsModel.CanDoActionItemsDoubleClickCommand));


            // The handler is attached before RegisterMessages runs, so the queue can process
            // entries by the time messages are registered.
            _messageQueueActionItemsMenu = new SiCCommandQueue<SiSMessageGUIListMenuData>();
            _messageQueueActionItemsMenu.ProcessCommand += messageQueueActionItemsMenu_ProcessCommand;

            RegisterMessages();
        }

        static SiCActionItems()
        {
            // Makes the control look up its theme style by this type instead of by the base
            // Control type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCActionItems), new FrameworkPropertyMetadata(typeof(SiCActionItems)));
        }

        #region INotifyPropertyChanged Members
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Nothing is raised when there are no subscribers.
            if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Functions

        /// <summary>
        /// The Contains checks keep the singleton in the layer manager's Items at most once, so
        /// repeated calls are harmless.
        /// </summary>
        public void SetListVisibility()
        {
            if (!ActionItemsModel.IsVisible)
            {
                // Uses Instance rather than this; under the singleton both refer to the same
                // object, but reading Instance creates it on first access.
                if (CrystalLayer.SiCConfigurationLayerManager.Instance.Items.Contains(Instance))
                {
                    CrystalLayer.SiCConfigurationLayerManager.Instance.Items.Remove(Instance);
                }
            }
            else
            {
                if(!CrystalLayer.SiCConfigurationLayerManager.Instance.Items.Contains(Instance))
                {
                    CrystalLayer.SiCConfigurationLayerManager.Instance.Items.Add(Instance);
                }
            }
        }

        private static SiCActionItems instance;

        /// <summary>
        /// The first read runs the private constructor, so it also registers the class command
        /// bindings and the messages.
        /// </summary>
        public static SiCActionItems Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SiCActionItems();
                }

                return instance;
            }

        }

        /// <summary>
        /// Only enqueues; the work happens later through the queue's ProcessCommand event.
        /// </summary>
        private void SiCActionItemsMenu_MessageArrived(SiSMessageGUIListMenuData data)
        {
            _messageQueueActionItemsMenu.Enqueue(data);
        }

        private void messageQueueActionItemsMenu_ProcessCommand(object sender, FenraNo.SiCHandledEventArgs<SiSMessageGUIListMenuData> e)
        {
        }

        #endregion
    }
}
